/*
 * Watches every PagePrintDocument from its construction until it is disposed, and cancels print
 * jobs that stall. Registering a document hooks its events. BeginPrint creates a PrintJob whose
 * one-shot timer fires after 60 s. Each page reporting more pages adds another 60 s and restarts
 * the timer. EndPrint or Canceled removes the job and stops its timer, while a timeout calls
 * CancelPrint and then removes the job. Dispose blocks until no jobs remain, clears both lists and
 * marks the observer disposed, after which Add and Remove do nothing. All shared state is guarded
 * by locking the single instance, and every handler swallows exceptions.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Threading;

namespace Drareno.Printing
{
  /// <summary>
  /// Summary description for DocObserver.
  /// </summary>
  public class PrintDocObserver : IDisposable
  {
    #region internal Methods

    internal static void AddPrintDocument(PagePrintDocument doc)
    {
      _instance.Add(doc);
    }

    internal static void RemovePrintDocument(PagePrintDocument doc)
    {
      _instance.Remove(doc);
    }

    internal static void Terminate()
    {
      _instance.Dispose();
    }

    #endregion internal Methods

    #region Class PrintJob

    private class PrintJob
    {
      public PagePrintDocument PrintDoc;
      public Timer Timer;
      public int TimeOut;

      public PrintJob(PagePrintDocument doc)
      {
        PrintDoc = doc;
      }

      public override string ToString()
      {
        // Formats milliseconds as minutes and seconds; for example, 180000 gives 180 s, which is 3
        // minutes and 0 seconds, shown as "3:00 min".
        int seconds = TimeOut / 1000;
        int min = seconds / 60;
        int sec = seconds - min * 60;
        return "[PrintJob] doc=" + PrintDoc.ToString() + 
          ", timeOut=" + min + ":" + sec.ToString("00") + " min";
      }
    }

    #endregion PrintJob class


    #region private

    /// <summary>
    /// The private constructor leaves the static _instance as the only observer.
    /// </summary>
    private PrintDocObserver() 
    {
      _disposed = false;    
      _printDocs = new ArrayList();
      _printJobs = new ArrayList();
    }
    private bool _disposed;
    private ArrayList _printDocs;
    private ArrayList _printJobs;

    // Timeout when no more Event is sent to an unregistered print doc
    private static readonly int TIMEOUT = 60000;
    // static instance
    private static PrintDocObserver _instance = new PrintDocObserver();


    public void Dispose()
    {
      try
      {
        lock(this)
        {
          // wait until no pending print jobs are around
          while (_printJobs.Count > 0)
          {
            // Monitor.Wait releases the lock so RemovePrintJob can take it; RemovePrintJob pulses
            // once the job list is empty.
            Monitor.Wait(this);
          }
          // prevent using again
          _disposed = true;
          
          _printDocs.Clear();
          _printJobs.Clear();
        }
      }
      catch(Exception){}
    }

    private void Add(PagePrintDocument doc)
    {
        try
        {
          lock(this)
          {
            if (!_disposed && !_printDocs.Contains(doc))
            {
              // add new print document
              _printDocs.Add(doc);
              // attach event handlers
              doc.Canceled += new EventHandler(OnCanceled);
              doc.BeginPrint += new PrintEventHandler(OnBeginPrint);
              doc.EndPrint += new PrintEventHandler(OnEndPrint);
              doc.PrintPage += new PrintPageEventHandler(OnPrintPage);
            }
          }
        }
        catch(Exception){}
    }
    private void Remove(PagePrintDocument doc)
    {
      try
      {
        lock(this)
        {
          if (!_disposed && _printDocs.Contains(doc))
          {
            // remove print document
            _printDocs.Remove(doc);
            // detach event handlers
            doc.Canceled -= new EventHandler(OnCanceled);
            doc.BeginPrint -= new PrintEventHandler(OnBeginPrint);
            doc.EndPrint -= new PrintEventHandler(OnEndPrint);
            doc.PrintPage -= new PrintPageEventHandler(OnPrintPage);
          }
        }
      }
      catch(Exception){}
    }

    private PrintJob LookupPrintJob(PagePrintDocument doc)
    {
      
      lock(this)
      {        
        if (null != doc)
        {
          foreach(PrintJob job in _printJobs)
          {
            if (job.PrintDoc == doc)
            {
              return job;
            }
          }
        }
        return null;
      }
    }

    private void AddPrintJob(PagePrintDocument doc)
    {
      try
      {
        if (null != doc)
        {
          lock(this)
          {
            PrintJob job = new PrintJob(doc);
            // create timer object with Timout
            job.TimeOut = TIMEOUT;
            // A period of Infinite makes the timer fire once, 60 s after BeginPrint, unless
            // OnPrintPage moves it.
            job.Timer = new Timer(new TimerCallback(OnTimeout), job, TIMEOUT, Timeout.Infinite);
            _printJobs.Add(job);
          }
        }
      }
      catch(Exception){}
    }
    private void RemovePrintJob(PrintJob job)
    {
      try
      {
        if (null != job)
        {
          lock(this)
          {
            if (_printJobs.Contains(job))
            {
              _printJobs.Remove(job);
              // kill timer
              job.Timer.Change(Timeout.Infinite, Timeout.Infinite);
              job.Timer = null;
            }
            // The pulse is also sent when the job was not found, as long as the list is empty.
            if (_printJobs.Count < 1)
            {
              // dispose(): job queue is empty, notify waiting threads
              Monitor.Pulse(this);
            }
          }
        }
      }
      catch(Exception){}
		}

    // event handlers
    private void OnBeginPrint(object sender, PrintEventArgs e)
    {
      try
      {
        PagePrintDocument doc = sender as PagePrintDocument;
        PrintJob job = LookupPrintJob(doc);
        if (null == job)
        {
          AddPrintJob(doc);
        }
      }
      catch(Exception){}
    }
    private void OnPrintPage(object sender, PrintPageEventArgs e)
    {
      try
      {
        PagePrintDocument doc = sender as PagePrintDocument;
        if (null != doc)
        {
          PrintJob job = LookupPrintJob(doc);
          // There is no job when a timeout, cancellation or EndPrint has already removed it, so
          // the page event is cancelled.
          if (null == job)
          {
            // this usually is the case when print is cancelled
            e.Cancel = true;
          }
          else if (e.HasMorePages)
          {
            // The timeout grows with each page: after the first page it is 120000, and the timer
            // is set to fire 120 s after that page; after the second page it is 180 s.
            job.TimeOut += TIMEOUT;
            job.Timer.Change(job.TimeOut, Timeout.Infinite);
          }
        }
      }
      catch(Exception){}
    }
    private void OnEndPrint(object sender, PrintEventArgs e)
    {
      try
      {
        PagePrintDocument doc = sender as PagePrintDocument;
        PrintJob job = LookupPrintJob(doc);
        RemovePrintJob(job);
      }
      catch(Exception){}
    }
    private void OnCanceled(object sender, EventArgs e)
    {
      try
      {
        PagePrintDocument doc = sender as PagePrintDocument;
        PrintJob job = LookupPrintJob(doc);
        RemovePrintJob(job);
      }
      catch(Exception){}
    }
    private void OnTimeout(object sender)
    {
      try
      {
        // This runs on a thread-pool timer thread. CancelPrint ends the job by calling the
        // controller's OnEndPrint with a cancelled argument.
        PrintJob job = sender as PrintJob;
        if (null != job.PrintDoc)
        {
          job.PrintDoc.CancelPrint();
        }
        RemovePrintJob(job);
      }
      catch(Exception){}
    }

    #endregion private
	}
}
