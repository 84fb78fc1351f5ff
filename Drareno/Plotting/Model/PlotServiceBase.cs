/*
 * Resolves textual paths into page, frame, plot, axis, tick, curve, point-collection and legend
 * objects for derived plot services, and wraps the shared color, pen, brush, font and image
 * services. Each path string is parsed into a FramePath. Plain paths are walked downward from the
 * page that PlotService._instance returns, with each deeper getter reusing the shallower one.
 * Reference paths skip that walk and look up an alias key on the page. Failed lookups log a
 * warning and return null rather than throwing, so callers must null-check each result.
 */
using System;
using System.Collections;
using System.Drawing;

using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Drawing;
using Drareno.Pages;
using Drareno.Alias;

namespace Drareno.Plotting.Model {
	public abstract class PlotServiceBase {

		protected IColorService _colors;
		protected IPenService _pens;
		protected IBrushService _brushes;
		protected IFontService _fonts;
		protected IImageService _images;
		private bool _logDebug;

		/// <summary>
		/// Every instance binds the same singleton containers, so lookups by name agree across all
		/// derived services.
		/// </summary>
		public PlotServiceBase() {
			_colors = ColorContainer.Instance;
			_pens = PenContainer.Instance;
			_brushes = BrushContainer.Instance;
			_fonts = FontContainer.Instance;
			_images = ImageContainer.Instance;
			_logDebug = false;
		}

		/// <summary>
		/// Toggles the verbose tracing used by Debug; the switch itself is always logged, and the
		/// result is always true.
		/// </summary>
		public bool LogDebug(bool status) {
			Logger.LogDebug(this,"LogDebug","status="+status);
			_logDebug = status;
			return true;
		}

		/// <summary>
		/// Tracing is silent unless LogDebug(true) was called on this instance.
		/// </summary>
		protected void Debug(string method, string msg) {
			if (_logDebug) {
				Logger.LogDebug(this,method,msg);
			}
		}

		protected static readonly int DONT_CARE = -99;

		public abstract bool AddPage(int pageNr, IPage page);

		public abstract bool DelPage(int pageNr);

		public abstract int GeneratePageNumber();

		protected abstract IPage GetPage(int pageNr);

		protected abstract int GetPageNr(int pageNr);




		/// <summary>
		/// Null or empty names short-circuit to Color.Empty without asking the color service.
		/// </summary>
		protected Color GetColor(string col) {
			return ((col != null) && (col.Length > 0)) ? _colors.Get(col) : System.Drawing.Color.Empty;
		}


		protected Pen GetPen(string pen) {
			return ((pen != null) && (pen.Length > 0)) ? _pens.Get(pen) : null;
		}


		protected Brush GetBrush(string brush) {
			return ((brush != null) && (brush.Length > 0)) ? _brushes.Get(brush) : null;
		}

		/// <summary>
		/// Only a null name is skipped here; an empty name is still passed to the font service.
		/// </summary>
		protected Font GetFont(string font, float size) {
			FontInfo finfo = (font != null) ? _fonts.Get(font) : null;
			return (finfo != null) ? finfo.ToFont(size) : null;
		}

		/// <summary>
		/// A missing image is replaced by a placeholder, with sizes truncated toward zero (16.9 by
		/// 8.2 gives 16 by 8), so callers never get null from this method.
		/// </summary>
		protected Image GetImage(string image, float w, float h) {
			Image img = _images.Get(image);
			if (img == null) {
				Logger.LogWarning(this,"GetImage","Image not found: '"+image+"'");
				img = ImageContainer.CreateNotFoundImage((int)w,(int)h);
			}
			return img;
		}



		/// <summary>
		/// Keeps the alias key unique within a page: if another object already holds the key, it is
		/// cleared there before being assigned to target. Nothing changes when target, the key or
		/// the page is null.
		/// </summary>
		protected void UpdateAlias(string path,IAlias target) {
			FramePath fpath = new FramePath(path);
			string key = fpath.Alias;
			IPage root = PlotService._instance.GetPage(fpath.PageNr);
			if (target != null && key != null && root != null) {
				IAlias resolved = AliasUtil.LookupKey(root,key);
				Debug("UpdateAlias","Root='"+root+"', Target='"+target+"', Key='"+key+", result='"+resolved+"'");
				if (resolved != null && resolved != target) {
					Logger.LogWarning(this,"UpdateAlias","Ambiguous AliasKey: '"+key+"' - existing key was replaced (id="+resolved.AliasId+").");
					resolved.AliasKey = null;
				}
				target.AliasKey = key;
			}
		}

		/// <summary>
		/// Reference paths are looked up through the abstract GetPage(int) of the derived class,
		/// not through PlotService._instance.
		/// </summary>
		private IAlias ResolveAlias(FramePath fpath) {
			IAlias alias = null;
			IPage root = GetPage(fpath.PageNr);
			if (root != null) {
				alias = AliasUtil.LookupKey(root,fpath.Reference);
				Debug("ResolveAlias","Resolved '"+fpath.Reference+"' to: '"+alias+"'");
			}
			return alias;
		}



		protected IPage GetPage(string path) {
			return GetPage(new FramePath(path));
		}

		protected IPage GetPage(FramePath fpath) {
			IPage page = PlotService._instance.GetPage(fpath.PageNr);
			if (page == null) {
				Logger.LogWarning(this,"GetPage","Page not found: #"+fpath.PageNr);
			}
			return page;
		}

		protected IFrame GetFrame(string path) {
			return GetFrame(new FramePath(path));
		}

		/// <summary>
		/// Descends one frame name at a time, stopping as soon as a step returns null. An empty
		/// frame list yields the page itself.
		/// </summary>
		protected IFrame GetFrame(FramePath fpath) {
			if (!fpath.IsReference) {
				IFrame f = PlotService._instance.GetPage(fpath.PageNr);
				IList l = fpath.Frames;

				for (int i=0; (f != null) && (i<l.Count); i++) {
					f = f.FindFrame((string)l[i]);
				}

				if (f == null) {
					Logger.LogWarning(this,"GetFrame","Frame not found: '"+fpath+"'");
				}
				return f;
			}
			return ResolveAlias(fpath) as IFrame;
		}



		/// <summary>
		/// Returns the container of the last path element and passes that element's name out
		/// through last.
		/// </summary>
		protected IFrame GetParentFrame(string path,out string last) {
			return GetParentFrame(new FramePath(path),out last);
		}

		/// <summary>
		/// For frames a, b, c this walks a and b, returns frame b and sets last to "c". With no
		/// frames it returns the page and sets last to the page's own name.
		/// </summary>
		protected IFrame GetParentFrame(FramePath fpath,out string last) {
			if (!fpath.IsReference) {
				IFrame f = PlotService._instance.GetPage(fpath.PageNr);
				IList l = fpath.Frames;
				if (l.Count > 0) {
					for (int i=0; (f != null) && (i<l.Count-1); i++) {
						f = f.FindFrame((string)l[i]);
					}
					last = (string)l[l.Count-1];
				}
				else {
					last = (f != null) ? f.Name : null;
				}

				if (f == null) {
					Logger.LogWarning(this,"GetParentFrame","Parent Frame not found: '"+fpath+"'");
				}
				return f;
			}
			else {
				// For references, the aliased object is the parent and the first frame name is the
				// child. Without such a name, both results are null.
				IFrame f = ResolveAlias(fpath) as IFrame;
				if (f!= null && fpath.Frames.Count > 0) {
					last = (string)fpath.Frames[0];
				}
				else {
					Logger.LogWarning(this,"GetParentFrame","Missing Child Name: '"+fpath+"'");
					last = null;
					f = null;
				}
				return f;
			}
		}


		protected Plot2D GetPlot2D(string path,float x,float y) {
			return GetPlot2D(new FramePath(path),x,y);
		}

		/// <summary>
		/// Plots are indexed by their x and y position inside a PlotFrame. A frame of any other
		/// type counts as not found, and a missing frame also logs from GetFrame, giving two
		/// warnings.
		/// </summary>
		protected Plot2D GetPlot2D(FramePath fpath,float x,float y) {
			if (!fpath.IsReference) {
				PlotFrame f = GetFrame(fpath) as PlotFrame;
				Plot2D plot = null;
				if (f != null) {
					plot = f.Plots[x,y] as Plot2D;
				}

				if (plot == null) {
					Logger.LogWarning(this,"GetPlot2D","Plot not found: "+FormatPlot(fpath.Token,x,y));
				}
				return plot;
			}
			return ResolveAlias(fpath) as Plot2D;
		}

		protected PlotAxis GetPlotAxis(string path,float x,float y,bool axis) {
			return GetPlotAxis(new FramePath(path),x,y,axis);
		}

		/// <summary>
		/// axis selects the axis: true gives the Y axis and false gives the X axis.
		/// </summary>
		protected PlotAxis GetPlotAxis(FramePath fpath,float x,float y,bool axis) {
			if (!fpath.IsReference) {
				Plot2D plot = GetPlot2D(fpath,x,y);
				if (plot == null) {
					return null;
				}
				return axis ? plot.YAxis : plot.XAxis;
			}
			return ResolveAlias(fpath) as PlotAxis;
		}


		protected Tick GetTick(string path,float x,float y,bool axis,int ord) {
			return GetTick(new FramePath(path),x,y,axis,ord);
		}

		/// <summary>
		/// A tick slot that is still empty is filled with a new Tick, so a found axis always yields
		/// a tick.
		/// </summary>
		protected Tick GetTick(FramePath fpath,float x,float y,bool axis,int ord) {
			if (!fpath.IsReference) {
				PlotAxis paxis = GetPlotAxis(fpath,x,y,axis);
				if (paxis == null) {
					return null;
				}
				// Ordinals map onto three slots: 1→0, 2→1, 3→2, 4→0. C# keeps the sign of the
				// dividend, so ord 0 gives -1.
				int prime = (ord - 1) % 3;
				if (paxis.Ticks[prime] == null) {
					paxis.Ticks[prime] = new Tick();
				}
				return paxis.Ticks[prime];
			}
			return ResolveAlias(fpath) as Tick;
		}


		protected PlotCurve GetPlotCurve2D(string path,float x,float y,string name) {
			return GetPlotCurve2D(new FramePath(path),x,y,name);
		}

		/// <summary>
		/// No warning is logged here when the named curve is absent; callers such as GetLegend log
		/// it themselves.
		/// </summary>
		protected PlotCurve GetPlotCurve2D(FramePath fpath,float x,float y,string name) {
			if (!fpath.IsReference) {
				Plot2D plot = GetPlot2D(fpath,x,y);
				if (plot == null) {
					return null;
				}
				return plot.Curves[name];
			}
			return ResolveAlias(fpath) as PlotCurve;
		}


		protected PlotPointCollection GetPlotPointCollection(string path,float x,float y,string name) {
			return GetPlotPointCollection(new FramePath(path),x,y,name);
		}

		protected PlotPointCollection GetPlotPointCollection(FramePath fpath,float x,float y,string name) {
			if (!fpath.IsReference) {
				PlotCurve curve = GetPlotCurve2D(fpath,x,y,name);
				if (curve == null) {
					Logger.LogWarning(this,"GetPlotPointCollection","Curve not found: "+FormatCurve(fpath.Token,x,y,name));
				}
				return (curve != null) ? curve.Points : null;
			}
			return ResolveAlias(fpath) as PlotPointCollection;
		}

		protected PlotShiftedCurve GetShiftedCurve2D(string path,float x,float y,string name) {
			return GetShiftedCurve2D(new FramePath(path),x,y,name);
		}

		protected PlotShiftedCurve GetShiftedCurve2D(FramePath fpath,float x,float y,string name) {
			if (!fpath.IsReference) {
				Plot2D plot = GetPlot2D(fpath,x,y);
				if (plot == null) {
					return null;
				}
				return plot.ShiftedCurves[name];
			}
			return ResolveAlias(fpath) as PlotShiftedCurve;
		}

		protected Legend GetLegend(string path,float x,float y,string name,float lgd) {
			return GetLegend(new FramePath(path),x,y,name,lgd);
		}

		/// <summary>
		/// Legends are indexed by a float key on the curve. A missing curve and a missing legend
		/// each log their own warning.
		/// </summary>
		protected Legend GetLegend(FramePath fpath,float x,float y,string name,float lgd) {
			if (!fpath.IsReference) {
				PlotCurve curve = GetPlotCurve2D(fpath,x,y,name);
				if (curve == null) {
					Logger.LogWarning(this,"GetLegend","Curve not found: "+FormatCurve(fpath.Token,x,y,name));
					return null;
				}
				Legend legend = curve.Legends[lgd];
				if (legend == null) {
					Logger.LogWarning(this,"GetLegend","Legend not found: "+FormatLegend(fpath.Token,x,y,name,lgd));
				}
				return legend;
			}
			return ResolveAlias(fpath) as Legend;
		}

		protected string Format(float phi) {
			return Drareno.Util.Strings.Format(phi);
		}

		protected string FormatPoint(float x,float y) {
			return "(x="+Format(x)+";y="+Format(y)+")";
		}

		/// <summary>
		/// In the path formatters, the escaped literal emits a single backslash between path
		/// segments, as in [p\x=1;y=2].
		/// </summary>
		protected string FormatPath(string path) {
			return "[" + path.ToString() + "]";
		}

		protected string FormatTextAttrib(string font,float size,string col,string style,Align aln) {
			return "font="+font+"("+Format(size)+"), col="+col+", style="+style+", aln="+aln;
		}
		protected string FormatTextAttrib(string font,float size,string col,string style) {
			return "font="+font+"("+Format(size)+"), col="+col+", style="+style;
		}
		protected string FormatNumberAttrib(NumberStyle style,int prec) {
			return new NumberFormat(style,prec).ToString();
		}

		protected string FormatTable(string path,int row,int col) {
			return "["+path.ToString()+"\\r="+row+";c="+col+"]";
		}

		protected string FormatPlot(string path,float x,float y) {
			return "["+path.ToString()+"\\x="+Format(x)+";y="+Format(y)+"]";
		}
		protected string FormatAxis(string path,float x,float y,bool ax) {
			return "["+path.ToString()+"\\x="+Format(x)+";y="+Format(y)+((ax)? "\\Y-Axis": "\\X-Axis")+"]";
		}
		protected string FormatTick(string path,float x,float y,bool ax,int ord) {
			return "["+path.ToString()+"\\x="+Format(x)+";y="+Format(y)+((ax)? "\\Y-Axis": "\\X-Axis")+"\\ord="+ord+"]";
		}
		protected string FormatCurve(string path,float x,float y,string name) {
			return "["+path.ToString()+"\\x="+Format(x)+";y="+Format(y)+"\\crv="+name+"]";
		}
		protected string FormatLegend(string path,float x,float y,string name,float lgd) {
			return "["+path.ToString()+"\\x="+Format(x)+";y="+Format(y)+"\\crv="+name+"\\lgd="+Format(lgd)+"]";
		}

		/// <summary>
		/// Derived services expose their page collection here.
		/// </summary>
		protected abstract ICollection Pages {
			get;
		}
	}
}
