/*
 * Runs registered ThreadStart callbacks over and over on one background thread, which starts in
 * the constructor. While any callbacks are registered, each pass calls all of them and then sleeps
 * 100 ms. When none are registered, the thread waits on the _thread monitor until Add or the
 * shutdown handler pulses it. The Shutdown event clears _alive, which ends the loop.
 */
using System;
using System.Collections;
using System.Threading;

using Drareno.Services;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for RotationThread.
  /// </summary>
  internal class RotationThread : IRotater
  {
    public RotationThread()
    {
      RegistryEvents.Shutdown += new EventHandler(OnShutdown);

      _alive = true;
      _ctrls = new ArrayList();
      _thread = new Thread(new ThreadStart(Run));
      _thread.Name = "RotationThread";
      _thread.IsBackground = true;
      _thread.Start();
    }

    private void OnShutdown(object source, EventArgs args)
    {
      RegistryEvents.Shutdown -= new EventHandler(OnShutdown);

      if (_alive)
      {
        _alive = false;
        lock(_thread)
        {
          Monitor.Pulse(_thread);
        }
      }
    }

    public void Add(ThreadStart c)
    {
      // A callback that is already listed is not added twice, so it runs only once per pass.
      if (!_ctrls.Contains(c))
      {
        lock(_ctrls.SyncRoot)
        {
          _ctrls.Add(c);
        }
        lock(_thread)
        {
          Monitor.Pulse(_thread);
        }
      }
    }
    public void Remove(ThreadStart c)
    {
      if (_ctrls.Contains(c))
      {
        lock(_ctrls.SyncRoot)
        {
          _ctrls.Remove(c);
        }
      }
    }


    #region Thread

    private bool _alive;
    private Thread _thread;
    private ArrayList _ctrls;

    private void Run()
    {
      while (_alive)
      {
        if (_ctrls.Count > 0)
        {
          lock(_ctrls.SyncRoot)
          {
            foreach(ThreadStart run in _ctrls)
            {
              // Callbacks run while the list lock is held, so Add and Remove on other threads
              // block until the whole pass and its sleep are over.
              run();
            }
            Thread.Sleep(100);
          }
        }
        else
        {
          lock(this._thread)
          {
            // The count is checked again inside the lock so the thread only waits if no callback
            // has been added in the meantime.
            if (_ctrls.Count == 0)
              Monitor.Wait(this._thread);
          }
        }
      }
    }

    #endregion Thread
  }
}
