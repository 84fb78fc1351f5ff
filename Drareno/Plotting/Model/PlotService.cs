/*
 * Holds the plot pages as a singleton: a SortedList keyed by page number, the current page and the
 * highest number used. Every change is forwarded to the registered page handlers through
 * ViewerRegistry, and printing goes through PagePrintDocument. Page numbers are absolute when
 * positive, 0 means the current page, and negative numbers count back from the highest (-1 is the
 * highest). Setting ServiceRegistry attaches the handlers already registered and subscribes to
 * registry events, so handlers added later also receive every existing page. Most public calls
 * return false when the page number resolves to no page.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text;

using Drareno.Util;
using Drareno.Xml;
using DrareNo.Zip;
using Drareno.Services;
using Drareno.Services.Plotting;
using Drareno.Services.Pages;
using Drareno.Drawing;
using Drareno.Pages;
using Drareno.Printing;

namespace Drareno.Plotting.Model
{
	public class PlotService : Plot3DHandler, IPlotService
	{
		/// <summary>
		/// Assigned by the constructor itself on the first construction.
		/// </summary>
		internal static PlotService _instance;
		
		private IServiceRegistry _registry;
		/// <summary>
		/// Keys are int page numbers and values are IPage, kept in ascending key order.
		/// </summary>
		private SortedList _list;
		private IPage _current;
		/// <summary>
		/// Raised by GeneratePageNumber and InsertPage; only DelAllPages resets it.
		/// </summary>
		private int _maxPageNr;
		private PagePrintDocument _printDoc;
		private ViewerRegistry _viewerReg;

		public static IPlotService Instance
		{
			get
			{
				// The result of new is discarded, because the constructor stores itself in
				// _instance.
				if(_instance == null)
					new PlotService();
				return _instance;
			}
		}

		private PlotService()
		{
			// Only the first instance initializes its fields and becomes the singleton.
			if(_instance == null)
			{
				_instance = this;
				_list = new SortedList();
				
				_current = null;
				_maxPageNr = 0;
				
				_printDoc = new PagePrintDocument();
				_viewerReg = new ViewerRegistry(this);
			}
		}

		protected override ICollection Pages
		{
			get
			{
				return _list.Values;
			}
		}

		internal IServiceRegistry ServiceRegistry
		{
			set
			{
				// A non-null registry subscribes to add/remove events and attaches every
				// IPageHandler already present. Null unsubscribes; the new delegates match the
				// earlier ones by target and method.
				if(value != null)
				{
					_registry = value;
					
					RegistryEvents.ServiceAdded += new ServiceEvent(OnServiceRegistered);
					RegistryEvents.ServiceRemoved += new ServiceEvent(OnServiceUnregistered);
				
					IEnumerable list = _registry.GetServices(typeof(IPageHandler));
					foreach(IPageHandler viewer in list)
					{
						this.Debug("ServiceRegistry.Set", "Found PageHandler: " + viewer.GetType());
						_viewerReg.AddPageViewer(viewer, this.Pages);
					}
				}
				else
				{
					if(_registry != null)
					{
						RegistryEvents.ServiceAdded -= new ServiceEvent(OnServiceRegistered);
						RegistryEvents.ServiceRemoved -= new ServiceEvent(OnServiceUnregistered);
						_registry = null;
					}
				}
			}
		}
	
		private void OnServiceRegistered(object source, ServiceEventArgs args)
		{
			// Only services assignable to IPageHandler are attached, looked up again by id.
			if(typeof(IPageHandler).IsAssignableFrom(args.Type))
			{
				IPageHandler viewer = 
					_registry.GetService(args.Id) as IPageHandler;
				_viewerReg.AddPageViewer(viewer, this.Pages);
			}
		}

		private void OnServiceUnregistered(object source, ServiceEventArgs args)
		{
			if(typeof(IPageHandler).IsAssignableFrom(args.Type))
			{
				IPageHandler viewer = 
					_registry.GetService(args.Id) as IPageHandler;
				_viewerReg.RemovePageViewer(viewer, this.Pages);
			}
		}

		protected override int GetPageNr(int pageNr)
		{
			// Example with highest number 5: 0 gives the current page's number (or 0 if none), -1
			// gives 5, -5 gives 1, and 3 stays 3.
			if(pageNr == 0) // current
			{
				if(_current == null)
					return 0;
				else
					return _current.PageNumber;
			}
			else if(pageNr <= 0) // last ... first
				return _maxPageNr + 1 + pageNr;
			else
				return pageNr;
		}

		protected override IPage GetPage(int pageNr)
		{			
			// Used only for negative numbers. With a highest number of 5, -2 becomes key 4. A
			// missing key makes the SortedList indexer return null, which is logged.
			int index = _maxPageNr + 1 + pageNr;
			IPage page = 
				(pageNr == 0)	? _current :
				(pageNr > 0)	? (IPage)_list[pageNr] :
								(IPage)_list[index];
			
			if(page == null)
				Logger.LogWarning(this, "GetPage", "Invalid PageNr: " + pageNr + ((pageNr < 0) ? " (mapped to #" + index + ")" : ""));
			
			return page;
		}

		public bool SelectPage(int pageNr, int tag)
		{
			Debug("SelectPage", "#" + pageNr + ", tag=" + tag);
			IPage page = GetPage(pageNr);
			if(page == null)
				return false;
			
			// Tag 0 updates both the current page and the viewers, 1 only the current page, and 2
			// only the viewers. Other tags change nothing but still return true.
			if(tag == 0 || tag == 1)
				_current = page;
			if(tag == 0 || tag == 2)
				_viewerReg.SelectPage(page);
			
			return true;
		}
		
		public void RequestFocus()
		{
			Debug("RequestFocus", "");
			_viewerReg.RequestFocus();
		}

		public void SetWindowBounds(int x, int y, int w, int h)
		{
			Debug("SetWindowBounds", "x=" + x + ", y=" + y + ", w=" + w + ", h=" + h);
			_viewerReg.SetWindowBounds(x, y, w, h);
		}

		public bool UsePrinter(string printer)
		{
			Debug("UsePrinter", "Printer=" + printer);
    
			bool ok = _printDoc.UsePrinter(printer);
			Debug("UsePrinter", "Selected=" + _printDoc.PrinterSettings.PrinterName + ", valid=" + ok);
			return ok;
		}
		
		public bool SelectPrinter()
		{
			Debug("SelectPrinter", "Begin of interactive Printer-Selection...");
			
			bool ok = _printDoc.SelectPrinter();
			Debug("SelectPrinter", "Selected=" + _printDoc.PrinterSettings.PrinterName + ", valid=" + ok);
			return ok;
		}

		public bool PrintPage(int pageNr)
		{
			Debug("PrintPage", "#" + pageNr);
			IPage page = GetPage(pageNr);
			if(page != null)
			{
				_printDoc.Page = page;
				_printDoc.SafePrint();
				
				return true;
			}
			return false;
		}
		
		public bool PrintAllPages()
		{
			Debug("PrintAllPages", "");
			
			// Values are handed over in ascending page-number order.
			_printDoc.PageList = _list.Values;
			_printDoc.SafePrint();
			
			return true;
		}

		public override int GeneratePageNumber()
		{
    	// Pre-increments, so a highest number of 5 yields and stores 6.
    	return _maxPageNr += 1;
		}
	
		public bool IsValid(int pageNr)
		{
			return GetPage(pageNr) != null;
		}
		
		private int CheckPageNumber(int pageNr)
		{
			// Returns -1 for a negative or already used number. A 0 is replaced by a fresh
			// generated number.
			if(pageNr < 0)
			{
				Logger.LogWarning(this, "CheckPageNumber", "Illegal Page Number: " + pageNr);
				return -1;
			}
			
			if(pageNr == 0)
				pageNr = this.GeneratePageNumber();
			
			if(_list.Contains(pageNr))
			{
				Logger.LogWarning(this, "CheckPageNumber", "Page #" + pageNr + " already exists!");
				return -1;
			}
			return pageNr;
		}

		private void InsertPage(IPage page)
		{
			// The page is keyed by its own PageNumber, so callers must set that first. The
			// inserted page becomes current, and viewers are told last.
			_list.Add(page.PageNumber, page);
			_maxPageNr = System.Math.Max(_maxPageNr, page.PageNumber);
			_current = page;
			_viewerReg.AddPage(page);
		}
		
		public override bool AddPage(int pageNr, IPage page)
		{
			Debug("AddPage", "#" + pageNr + ", Page=" + page.Name);
			
			pageNr = CheckPageNumber(pageNr);
			if(pageNr < 0)
				return false;
			
			page.PageNumber = pageNr;
			InsertPage(page);
			
			return true;
		}

		public bool AddPage(int pageNr, string format, string layout, float width, float height)
		{
			Debug("AddPage", "#" + pageNr + ", format='" + format + "', layout='" + layout + "', user size="
				+ Format(width) + ";" + Format(height));

			pageNr = CheckPageNumber(pageNr);
			if(pageNr < 0)
				return false;
				
			// Format and layout are joined with a comma into the PaperInfo descriptor.
			Page page = new Page(pageNr, new PaperInfo(format + "," + layout, width, height));
			page.DrawContext.Set(DrawContext.DefaultContext);
			
			InsertPage(page);
			
			return true;
		}
		
		public override bool DelPage(int pageNr)
		{
			Debug("DelPage", "#" + pageNr);
			
			IPage page = GetPage(pageNr);
			if(page == null)
				return false;
			
			// Removal is by value index, which also works when the page was resolved from 0 or a
			// negative number.
			_list.RemoveAt(_list.IndexOfValue(page));
			
			int max = 0;
			foreach(int key in _list.Keys)
				max = System.Math.Max(max, key);
			// A deleted current page is replaced by the page with the highest remaining number, or
			// by null if none is left.
			if(_current == page)
			{
				if(max != 0)
					_current = GetPage(max);
				else
					_current = null;
			}
			
			_viewerReg.RemovePage(page);
			
			return true;
		}

		public bool DelAllPages()
		{
			// Numbering starts again at 1 after this.
			_maxPageNr = 0;
			_current = null;
			
			_list.Clear();
			_viewerReg.RemoveAllPages();
			
			return true;
		}
		
		public bool Sync(int pageNr, int tag)
		{
			Debug("Sync", "#" + pageNr + ", tag=" + tag);
			
			IPage page = GetPage(pageNr);
			if(page == null)
				return false;
				
			try
			{
				// Tag 0 unlocks and syncs a locked page, 1 locks an unlocked page, and 2 syncs
				// regardless. A page already in the requested state, an unknown tag, or an
				// exception yields false.
				if(tag == 0 && page.Locked)
				{
					page.Locked = false;
					page.Sync();
					return true;
				}
				else if(tag == 1 && !page.Locked)
				{
					page.Locked = true;
					return true;
				}
				else if(tag == 2)
				{
					page.Sync();
					return true;
				}
			}
			catch(Exception e)
			{
				Drareno.Services.Logger.LogWarning(this, "Sync", "Unable to lock Page #" + pageNr + ": caught '" + e.Message + "'");
			}
			return false;
		}

		public bool SetPageFormat(int pageNr, string format, string orient, float width, float height)
		{
		
			Debug("SetPageFormat", "#" + pageNr + ", format=" + format + ", orient=" + orient
				+ ", w=" + Format(width) + ", h=" + Format(height));
		
			IPage page = GetPage(pageNr);
			if(page == null)
				return false;

			PaperFormat fmt = PaperInfo.ParseFormat(format);
			page.PaperInfo.PaperFormat = fmt;	// must come first; would reset width...
			page.PaperInfo.Orientation = PaperInfo.ParseOrientation(orient);
			// Width and height are only applied to a custom format; otherwise they are ignored.
			if(fmt == PaperFormat.Custom)
			{
				page.PaperInfo.Width = width;
				page.PaperInfo.Height = height;
			}
			
			return true;
		}
		
		public bool SetPageMargins(int pageNr, float left, float right, float top, float bottom)
		{
			Debug("SetPageMargin", "#" + pageNr + ", bounds=" + new RectF(left, right, top, bottom));
			
			IPage page = GetPage(pageNr);
			if(page == null)
				return false;
			
			page.PaperInfo.LeftMargin = left;
			page.PaperInfo.RightMargin = right;
			page.PaperInfo.TopMargin = top;
			page.PaperInfo.BottomMargin = bottom;

			return true;
		}

		public bool AddHpglPage(int pageNr)
		{
			Debug("AddHpglPage", "#" + pageNr);
			
			pageNr = CheckPageNumber(pageNr);
			if(pageNr < 0)
				return false;
		
			HpglPage page = new HpglPage(pageNr);
			InsertPage(page);
			
			return true;
		}
		
		public bool InsertHpglCmds(int pageNr, byte[] buffer, bool append, bool zipped)
		{
			Debug("InsertHpgl", "#" + pageNr + ", buffer.len=" + buffer.Length + ", append=" + append + ", zipped=" + zipped);
			
			bool ok = false;
			
			// load page
			IHpglPage page = GetPage(pageNr) as IHpglPage;
			// Only pages implementing IHpglPage accept commands. Any other page yields false.
			if(page != null)
			{
				// unzip stream if required
				string value = null;
				try
				{
					// The buffer is unzipped first when flagged and then read as ASCII. On a
					// decoding failure value stays null, and the commands are left unchanged.
					if(zipped)
					{
						byte[] bytes = ZipUtil.UnzipToBytes(buffer);
						value = Encoding.ASCII.GetString(bytes);
					}
					else
						value = Encoding.ASCII.GetString(buffer);
				}
				catch(Exception e)
				{
					Logger.LogError(this, "InsertHpglCmds", "Unable to de decode HPGL stream", e);
				}

				// append stream
				if(value != null)
				{
					// With append the text is concatenated to the existing commands; otherwise it
					// replaces them.
					if(append)
						page.Commands += value;
					else
						page.Commands = value;

					ok = true;
				}
			}

			return ok;
		}

		public bool AddContainer(int pageNr, string format, string orient, float width, float height)
		{
			Debug("AddContainer", "c#" + pageNr + ", format='" + format + "', orient='" + orient + "', user size="
				+ Format(width) + ";" + Format(height));

			pageNr = CheckPageNumber(pageNr);
			if(pageNr < 0)
				return false;
				
			ContainerPage page = new ContainerPage(pageNr, new PaperInfo(format + "," + orient, width, height));
			InsertPage(page);
			
			return true;
		}

		public bool InsertPage(int contNr, int pageNr, int position)
		{
			Debug("InsertPage", "c#" + contNr + ", p#=" + pageNr + ", position=" + position);

			IContainerPage cont = GetPage(contNr) as IContainerPage;
			if(cont == null)
			{
				Logger.LogError(this, "InsertPage", "ContainerPage not found: #" + contNr, null);
				return false;
			}

			IPage page = GetPage(pageNr);
			if(page == null)
				return false;
			
			// A container may not contain itself.
			if(page == cont)
			{
				Logger.LogError(this, "InsertPage", "Can't insert ContainerPage to itself!", null);
				return false;
			}
			
			bool ok = false;
			// Positions 1 to 9 overwrite slot position-1; any other value appends and returns the
			// container's own result.
			if(position >= 1 && position <= 9)
			{	
				cont[position-1] = page;
				ok = true;
			}
			else
				ok = cont.Add(page);
				
			return ok;
		}

		public bool InsertPage(int contNr, string fileName, int position)
		{
			Debug("InsertPage", "c#" + contNr + ", file=" + fileName + ", position=" + position);

			bool ok = false;
			
			IContainerPage cont = GetPage(contNr) as IContainerPage;
			if(cont == null)
				Logger.LogError(this, "InsertPage", "ContainerPage not found: #" + contNr, null);
			else
			{
				// The page extension is added only when the name neither exists nor has an
				// extension.
				if(!File.Exists(fileName) && !Path.HasExtension(fileName))
					fileName += FileUtil.PAGE_EXT;
				
				if(!File.Exists(fileName))
					Logger.LogError(this, "InsertPage", "File not found: '" + fileName + "'", null);
				else
				{
					try
					{
						// The parsed object is cast to IPage. A file holding anything else throws,
						// is caught below and yields false.
						IPage page = (IPage) XmlFacade.Parse(fileName);
						page.File = fileName;
						page.Archive = "";
							
						if(position >= 1 && position <= 9)
						{	
							cont[position-1] = page;
							ok = true;
						}
						else
							ok = cont.Add(page);
					}
					catch(Exception e)
					{
						Logger.LogError(this, "InsertPage", "Loading Page from File '" + fileName + "' failed", e);
					}
				}
			}
			
			return ok;
		}

		public bool SetContainerProps(int contNr, int pageCount, bool rotateLeft)
		{
			Debug("SetContainerProps", "c#" + contNr + ", pageCount=" + pageCount + ", rotLeft=" + rotateLeft);

			IContainerPage cont = GetPage(contNr) as IContainerPage;
			if(cont == null)
				return false;
			
			cont.PageCount = pageCount;
			cont.RotateLeft = rotateLeft;
			
			return true;
		}
	}

	/// <summary>
	/// Keeps the attached page handlers and broadcasts page additions, removals, selection and
	/// window changes to them. Attaching a handler also replays every existing page to it.
	/// </summary>
	internal class ViewerRegistry
	{
		private PlotService _model;
		private ArrayList _viewers;
		
		internal ViewerRegistry(PlotService model)
		{
			_model = model;
			_viewers = new ArrayList();
		}
		
		internal void AddPageViewer(IPageHandler viewer, ICollection pages)
		{
			// A null or already attached handler is ignored. A new one is bound to the model and
			// receives every current page.
			if((viewer != null) && !_viewers.Contains(viewer))
			{
				lock(this)
				{
					_viewers.Add(viewer);
					viewer.Init(_model);
			
					foreach(IPage page in pages)
						((IPageService) viewer).Add(page);
				}
			}
		}
		
		internal void RemovePageViewer(IPageHandler viewer, ICollection pages)
		{
			if((viewer != null) && _viewers.Contains(viewer))
			{
				lock(this)
				{
					_viewers.Remove(viewer);
					// Init(null) detaches the handler from the model before its pages are removed.
					viewer.Init(null);
				
					foreach(IPage page in pages)
						((IPageService) viewer).Remove(page);
				}
			}
		}

		public void SelectPage(IPage page)
		{
			Logger.LogDebug(this, "SelectPage", "#" + page.PageNumber);
			
			foreach(IPageHandler viewer in _viewers)
				viewer.Select(page);
		}
		
		private delegate void EmptyDelegate();
		public void RequestFocus()
		{
			// Only the first handler that is an IApplication is brought to front. Invoke runs
			// BringToFront on the thread that owns the view.
			foreach(IPageHandler viewer in _viewers)
			{
				IApplication app = viewer as IApplication;
				if(app != null)
				{
					((Control) app.View).Invoke(new EmptyDelegate(app.View.BringToFront));
					break;
				}
			}
		}
		
		public void SetWindowBounds(int x, int y, int w, int h)
		{
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(x, y, w, h);
			Logger.LogDebug(this, "SetWindowBounds", "Bounds=" + r);

			int shift = SystemInformation.CaptionHeight;
			foreach(IPageHandler viewer in _viewers)
			{
				IApplication app = viewer as IApplication;
				// Only the first IApplication that has a view receives the bounds.
				if(app != null && app.View != null)
				{
					((Control) app.View).Bounds = r;
					r.X += shift;
					r.Y += shift;
					break;
				}
			}
		}
		
		public void AddPage(IPage page)
		{
			// Every handler is also treated as an IPageService here.
			foreach(IPageHandler viewer in _viewers)
				((IPageService) viewer).Add(page);
		}
		
		public void RemovePage(IPage page)
		{
			foreach(IPageHandler viewer in _viewers)
				((IPageService) viewer).Remove(page);
		}

		public void RemoveAllPages()
		{
			foreach(IPageHandler viewer in _viewers)
				viewer.RemoveAll();
		}
	}
}
