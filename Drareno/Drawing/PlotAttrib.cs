/*
 * Describes how one plotted series is drawn: a pen, a peak flag and a marker chosen by id, with
 * the marker resolved lazily through a MarkerProxy. AttribBase supplies the shared formatting
 * helpers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Collections;
using Drareno.Drawing.Design;
using Drareno.Util;

namespace Drareno.Drawing {
	public abstract class AttribBase {
		public static bool IsEmptyString(string s) { return (s==null || s.Length<1); }
		protected string Format(float phi) { return Drareno.Util.Strings.Format(phi); }
		/// <summary>
		/// A null pen prints as "&lt;null&gt;"; any other pen prints as its name from the pen
		/// container.
		/// </summary>
		protected string Format(Pen p) { return (p==null) ? "<null>" : PenContainer.Instance.ToName(p); }
	} // END class AttribBase

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PlotAttrib : AttribBase {
		private MarkerProxy _marker;
		private Pen _pen;
		private bool _peak;

		public PlotAttrib() : base() {}
		public PlotAttrib(Pen pen, int mark, bool peak) : base() {
			_pen = pen;
			_marker.Id = mark;
			_peak = peak;
		}

		[TypeConverter(typeof(PenConverterNoStd)), Editor(typeof(PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Pen Pen {
			get { return _pen; }
			set {_pen = value;}
		}
		public bool Peak {
			get { return _peak; }
			set {_peak = value;}
		}

		[TypeConverter(typeof(MarkerConverter))]
		public int Id {
			get {return _marker.Id; }
			set {_marker.Id = value; }
		}
		public IMarker  Marker {get {return _marker.Marker; }}
		internal MarkerProxy Proxy {
			get {return _marker;}
			set {_marker = value;}
		}
		public void Set(PlotAttrib att) {
			if (att != null) {
				// Copies the proxy by value, including any marker it has already resolved. A null
				// argument changes nothing.
				_marker = att._marker;
				_peak = att._peak;
				_pen = att._pen;
			}
		}
		/// <summary>
		/// A fresh instance prints as "pen=&lt;null&gt;; mark=0; peak=False".
		/// </summary>
		public override string ToString() { return "pen="+Format(_pen)+"; mark="+_marker.Id+"; peak="+_peak;}
	}

} // END namespace
