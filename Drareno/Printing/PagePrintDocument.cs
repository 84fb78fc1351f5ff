using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Drareno.Drawing;
using Drareno.Services;

namespace Drareno.Printing
{
	/// <summary>
	/// Summary description for PrintDocument.
	/// </summary>
	public class PagePrintDocument : PrintDocument
	{
    /// <summary>
    /// Holds the single page to print; setting Page clears the list, and setting PageList clears
    /// this, so at most one of them is in use.
    /// </summary>
    private IPage _page;
    private IPage _nextPage;
    private IEnumerable _pageList;
    private DrawContext _default;
    /// <summary>
    /// Enumerator over the page list, kept across OnPrintPage calls; null means no list run is in
    /// progress, so the next call starts from the beginning.
    /// </summary>
    private IEnumerator _enum;

    /// <summary>
    /// Initialisiert das PrintDocument-Objekt.
    /// </summary>
    public PagePrintDocument() : this(null) {}

    /// <summary>
    /// Initialisiert das PrintDocument-Objekt.
    /// </summary>
    /// <param name="p"></param>
    public PagePrintDocument(IPage p) : this (p, DrawContext.DefaultContext) {}

    /// <summary>
    /// Initialisiert das PrintDocument-Objekt.
    /// </summary>
    /// <param name="p"></param>
    /// <param name="d"></param>
    public PagePrintDocument(IPage p, DrawContext d) : base ()
    {
      _default = d;
      // Goes through the setter so a disposed page is dropped and any page list is cleared.
      Page = p;
      _enum = null;
      // attach DocObserver
      PrintDocObserver.AddPrintDocument(this);
    }

    /// <summary>
    /// Canceled'-Event
    /// </summary>
    public event EventHandler Canceled;

    /// <summary>
    /// Page: Set/get the Page to print
    /// </summary>
    public IPage Page
    {
      get { return _page; }
      set 
      { 
        _page = value;
        // do not print a PageList
        _pageList = null;
        // check if disposed
        if (null != value && value.IsDisposed)
        {
          Logger.LogWarning(this, "Page.Set", "Ignoring a disposed Page");
          // A disposed page is replaced by null, so OnPrintPage logs "no Page" and prints nothing.
          _page = null;
        }
      }
    }

    /// <summary>
    /// PageList: Set/get a list of Pages to print
    /// </summary>
    public IEnumerable PageList
    {
      get { return _pageList; }
      set 
      {
        // do not print a single page
        _page = null;
        _pageList = value; 
        _enum = null;
      }
    }

    /// <summary>
    /// Raises the 'Canceled' event.
    /// </summary>
    private void Cancel()
    {
      if (null != Canceled)
      {
        Canceled(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Ruft die geerbte Methode 'Print()' abgesichert auf,
    /// weil sie Exceptions wirft, wenn das Print-Dokument
    /// schon früher abgebrochen wurde oder im Fehlerfalle.
    /// </summary>
    public void SafePrint()
    {
      try
      {
        // Base Print throws when the document was cancelled earlier or when printing fails; here
        // the failure is logged and turned into the Canceled event.
        base.Print();
      }
      catch (Exception exc)
      {
        Logger.LogError(this, "SafePrint", "Printing failed", exc);
        // ensure further printing is cut off
        Cancel();
      }
    }

    /// <summary>
    /// CancelPrint, sofern DocObserver im Spiel ist.
    /// </summary>
    /// <returns></returns>
    public bool CancelPrint()
    {
      // cancel eine PrintJob
      try
      {
        // fake event args
        PrintEventArgs args = new PrintEventArgs();
        // Cancel = true asks the controller to end the job; any exception is logged and the method
        // returns false.
        args.Cancel = true;
        // cancel the job by triggering OnEndPrint
        this.PrintController.OnEndPrint(this, args);
        return true;
      }
      catch (Exception exc)
      {
        Logger.LogError(this, "CancelPrint", "Canceling failed", exc);
      }
      return false;
    }

    protected override void Dispose(bool disposing)
    {
      // remove document from event observer
      PrintDocObserver.RemovePrintDocument(this);
      base.Dispose (disposing);
    }

    protected override void OnPrintPage(PrintPageEventArgs args)
    {
      // only printing a single Page?
      if (null != _page && !_page.IsDisposed)
      {
        DoPage(args.Graphics, _page);
        // Single-page mode always prints exactly one sheet.
        args.HasMorePages = false;
      }
      // or printing a list of pages?
      else if (null != _pageList)
      {
        // now CHECK if user has single Pages in the list:
        // find next element in PageList that is a Page
        // Use synchonized block to serialize GDI drawing for this doc
        lock(this)
        {
          if (null == _enum)
          {
            _enum = _pageList.GetEnumerator();
            // Starts the list run; _nextPage is the page read ahead on the previous call, or null
            // on the first call.
            _enum.Reset();
            _nextPage = null;
          }
          // next page not yet available?
          if (null == _nextPage && _enum.MoveNext())
          {
            // A list element that is not an IPage gives null here and prints a blank sheet,
            // because HasMorePages still follows the enumerator.
            _nextPage = _enum.Current as IPage;
          }

          // draw the next page as it has been collected in the previous iteration
          if (null != _nextPage)
          {
            // check if disposed
            if (!_nextPage.IsDisposed)
            {
              DoPage(args.Graphics, _nextPage);
            }
            else
            {
              Logger.LogWarning(this, "OnPrintPage", "Ignoring a disposed Page");
            }
          }

          // further pages available? This check FOLLOWS DoPage and ...
          if(!_enum.MoveNext())
          {
            // Resetting to null lets the same document print its list again from the start.
            _enum = null;
            _nextPage = null;
            args.HasMorePages = false;
          }
          else
          {
            _nextPage = _enum.Current as IPage;
            args.HasMorePages = true;
          }
        }
      }
      else
      {
        // Neither a page nor a list is set; the job ends after one empty sheet.
        Logger.LogWarning(this, "OnPrintPage", "Found no Page or PageCollection!");
        args.HasMorePages = false;
      }

      // call event handlers
      base.OnPrintPage (args);
    }

    /// <summary>
    /// Print 'page' using 'gc'
    /// </summary>
    /// <param name="gc"></param>
    /// <param name="page"></param>
    private void DoPage(Graphics gc, IPage page)
    {
      if (page==null)
      {
        Logger.LogDebug(this, "DoPage", "Ignoring null Page");
        return;
      }
      // check if disposed
      if (page.IsDisposed)
      {
        Logger.LogDebug(this, "DoPage", "Ignoring disposed Page.");
        return;
      }

      try
      {
        // The page name becomes the document (spool job) name.
        this.DocumentName = page.Name;

        // use default DrawContext if page has no set
        bool pageHasContext = (null != page.DrawContext);
        DrawContext drawCx = pageHasContext ? page.DrawContext : _default;

        // show plot area frames?
        if (drawCx.GetBool("Design.DesignMode"))
        {
          // Page area
          Pen pen = drawCx.GetPen("Design.AreaPen");
          RectangleF rect = gc.VisibleClipBounds;
          // The guide frame is drawn only when both clip sides are under 10000, in the current
          // page units.
          if (rect.Width < 10000 && rect.Height < 10000)
            gc.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        // establish graphics transformation
        gc.PageUnit = GraphicsUnit.Millimeter;
        gc.ResetTransform();

        // draw landscape pages into vertical mode according to the DefaultPageSettings
        bool landscape = false;
        try
        {
          // If the settings cannot be read, portrait is assumed and the page may be rotated when
          // it should not be.
          landscape = DefaultPageSettings.Landscape;
        }
        catch (Exception exc)
        {
          Logger.LogError(this, "DoPage", "Unable to access the default page settings. Using Orientation='Portrait'", exc);
        }

        // rotate and translate the page coordinate into the portrait mode,
        // to be able to handle all pages of same orientation.
        if (landscape != page.PaperInfo.Landscape)
        {
          // The rotation is applied only when the printer orientation differs from the page's
          // paper orientation. Rotating 90° and then shifting by -page.Height brings the rotated
          // page back onto the sheet.
          gc.RotateTransform(90);
          gc.TranslateTransform(0, -page.Height);
        }


        // use paper origin offset
        object offset = drawCx["Page.PaperOffset"];
        // The offset is used only if the context value is a boxed PointF; anything else is
        // ignored.
        if ((null!=offset) && (offset is PointF))
        {
          float offX = ((PointF)offset).X;
          float offY = ((PointF)offset).Y;
          gc.TranslateTransform(offX, offY);

          // show page origin?
          if (drawCx.GetBool("Design.DesignMode"))
          {
            Pen pen = drawCx.GetPen("Design.ClipPen");
            // Design mode only: draws a 4 mm cross and a 1 mm circle at the shifted origin.
            gc.DrawLine(pen, -2.0f, 0.0f, 2.0f, 0.0f);
            gc.DrawLine(pen, 0.0f, -2.0f, 0.0f, 2.0f);
            gc.DrawEllipse(pen, -0.5f, -0.5f, 1.0f, 1.0f);
          }
        }

        // use synchonized block to serialize GDI drawing for this doc
        lock(ContainerBase.GdiSyncRoot)
        {
          // Draw Page
          page.Draw(gc, drawCx);
        }		
      }
      catch (Exception exc)
      {
        // Errors are logged and not rethrown, so one failing page does not stop the rest of the
        // list.
        Logger.LogError(this, "DoPage", "Error while Printing", exc);
      }
    }

		/// <summary>
		/// Display default PrintDialog and set PrinterSettings.PrinterName to the result.
		/// </summary>
		/// <returns></returns>
		public bool SelectPrinter()
		{
			PrintDialog dialog = new PrintDialog();
			// The dialog edits this document's PrinterSettings directly; print-to-file and page
			// ranges are turned off because OnPrintPage always prints every page.
			dialog.Document = this;
			dialog.AllowPrintToFile = false;
			dialog.AllowSelection = false;
			dialog.AllowSomePages = false;
			
			DialogResult result = dialog.ShowDialog();
			
			dialog.Dispose();
			
			return (result == DialogResult.OK);
		}

		/// <summary>
		/// Set printer by name, for example "\\server.name\printer.name"
		/// </summary>
		/// <param name="name"></param>
		/// <returns>true or false, if name corresponds to a valid printer</returns>
		public bool UsePrinter(string name)
		{
			bool hit = false;
			
			// default printer
			if (name != null && name.Length > 0)
			{
				// For an empty or null name the current printer is kept and false is returned. A
				// non-empty name is assigned even when it is not valid.
				PrinterSettings.PrinterName = name;
				hit = PrinterSettings.IsValid;
			}
			return hit;
		}
	}
}
