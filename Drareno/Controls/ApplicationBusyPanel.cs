/*
 * Animates a busy indicator in a status bar. One shared background thread calls the tick callback
 * of every busy panel every 125 ms, and each tick moves that panel to its next frame and repaints
 * the area where it was last drawn. Setting Status to true registers the panel with the thread,
 * and setting it to false or disposing the panel unregisters it. While drawing, the owning bar
 * asks GetIcon for the current frame, which also records the bounds the next tick repaints. The
 * thread waits on a monitor while no panel is busy and is woken by a registration or by the
 * shutdown event.
 */
using Drareno.Icons;
using Drareno.Services;
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Controls
{
  /// <summary>
  /// Summary description for ApplicationBusyPanel.
  /// </summary>
  public class ApplicationBusyPanel : EmptyStatusBarPanel
  {
    #region TimerThread
    /// <summary>
    /// Worker that calls registered callbacks in a loop. _alive, _clients and the monitor on
    /// _thread are shared between this thread and the callers on the UI side.
    /// </summary>
    private class TimerThread
    {
      private bool _alive;
      private Thread _thread;
      private ArrayList _clients;

      /// <summary>
      /// Construction
      /// </summary>
      public TimerThread()
      {
        // Subscribing before the thread starts means the shutdown event can always end the loop.
        RegistryEvents.Shutdown += new System.EventHandler(OnShutdown);
        _alive = true;
        _clients = new ArrayList();
        _thread = new Thread (new ThreadStart(Run));
        _thread.Name = "TimerThread";
        // As a background thread it does not keep the process alive on its own.
        _thread.IsBackground = true;
        _thread.Start();
      }

      /// <summary>
      /// Event handler for the shutdown event
      /// </summary>
      /// <param name="source"></param>
      /// <param name="args"></param>
      private void OnShutdown(object source, EventArgs args)
      {
        // Unsubscribing with a new delegate works because delegates to the same method on the same
        // target compare equal.
        RegistryEvents.Shutdown -= new System.EventHandler(OnShutdown);
        if (_alive)
        {
          // Clearing the flag and then pulsing wakes a Run that is waiting with no clients, so it
          // rechecks _alive and returns.
          _alive = false;
          lock (_thread)
          {
            Monitor.Pulse (_thread);
          }
        }
      }

      /// <summary>
      /// Adds a registered client
      /// </summary>
      /// <param name="c"></param>
      public void Add (ThreadStart c)
      {
        // Because delegates compare equal, a second registration of the same panel's OnTimer is
        // ignored, so each busy panel is ticked once per sweep.
        if (!_clients.Contains(c))
        {
          lock (_clients.SyncRoot)
          {
            _clients.Add (c);
          }
          // Wakes Run if it is waiting because the list was empty.
          lock (_thread)
          {
            Monitor.Pulse (_thread);
          }
        }
      }

      /// <summary>
      /// Removes a registered client
      /// </summary>
      /// <param name="c"></param>
      public void Remove (ThreadStart c)
      {
        // No pulse is needed here, because an emptied list makes Run fall into its wait on the
        // next pass.
        if (_clients.Contains(c))
        {
          lock (_clients.SyncRoot)
          {
            _clients.Remove (c);
          }
        }
      }

      /// <summary>
      /// Execution
      /// </summary>
      private void Run()
      {
        while (_alive)
        {
          if (_clients.Count > 0)
          {
            // The lock is held through both the calls and the sleep, so the list cannot change
            // during enumeration, and Add and Remove block until the sweep and its delay finish.
            lock (_clients.SyncRoot)
            {
              foreach (ThreadStart c in _clients)
              {
                c.Invoke();
              }

              Thread.Sleep (DELAY);
            }
          }
          else
          {
            lock (_thread)
            {
              Monitor.Wait (_thread);
            }
          }
        }
      }
    }
    #endregion

    #region Construction
    static ApplicationBusyPanel()
    {
      // One timer thread serves every panel and is created once per type.
      _timer = new TimerThread();
      // Slots 0 to 7 hold animation frames and slot 8 holds the idle icon. OnTimer and GetIcon
      // depend on this layout.
      _icons = new Icon [9];
      _icons[0] = IconLoader.LoadIcon ("Busy0.ico");
      _icons[1] = IconLoader.LoadIcon ("Busy1.ico");
      _icons[2] = IconLoader.LoadIcon ("Busy2.ico");
      _icons[3] = IconLoader.LoadIcon ("Busy3.ico");
      _icons[4] = IconLoader.LoadIcon ("Busy4.ico");
      _icons[5] = IconLoader.LoadIcon ("Busy5.ico");
      _icons[6] = IconLoader.LoadIcon ("Busy6.ico");
      _icons[7] = IconLoader.LoadIcon ("Busy7.ico");
      _icons[8] = IconLoader.LoadIcon ("Idle.ico");
    }

    public ApplicationBusyPanel (StatusBar bar)
    {
      AutoSize = StatusBarPanelAutoSize.None;
      Width = 28;
      _bar = bar;
      _index = 0;
      _busy = false;
      _bounds = new Rectangle();
    }

    public bool Status
    {
      get { return _busy; }
      set
      {
        if (_timer != null)
        {
          // Only a real change registers or unregisters the panel. The whole bar then repaints so
          // the panel switches between its current frame and the idle icon.
          if (_busy != value)
          {
            _busy = value;
            if (value)
              _timer.Add (new ThreadStart (OnTimer));
            else
              _timer.Remove (new ThreadStart (OnTimer));
            _bar.Invalidate();
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (_timer != null)
      {
        _timer.Remove (new ThreadStart (OnTimer));
        // The static timer stays in use by the other panels; only this panel is unregistered.
        _busy = false;
      }
      base.Dispose (disposing);
    }
    #endregion

    #region Implementation
    private void OnTimer()
    {
      if (_bar.IsHandleCreated == true && !_bar.IsDisposed)
      {
        // The index wraps within the eight frames and never reaches the idle slot, so 7 becomes
        // (7+1)%8 = 0. At 125 ms per tick, a full cycle takes about one second.
        _index = (_index + 1) % 8;
        // Repaints only the rectangle recorded by the last GetIcon call, which is empty before the
        // first draw.
        _bar.Invalidate (_bounds);
      }
    }
    #endregion

    #region Properties
    internal Icon GetIcon (StatusBarDrawItemEventArgs ev)
    {
      // Remembers where the panel was drawn so that later ticks invalidate just this area.
      _bounds = ev.Bounds;
      return _icons[(this.Status) ? _index : 8];
    }
    #endregion

    #region Fields
    /// <summary>
    /// Pause in milliseconds between sweeps of the timer thread.
    /// </summary>
    private static readonly int DELAY = 125;
    private static TimerThread _timer;
    private static Icon[]      _icons;

    private StatusBar         _bar;
    private int               _index;
    private bool              _busy;
    private Rectangle         _bounds;
    #endregion
  }
}
