/*
 * Describes a legend line drawn from an anchor point in a named frame to a given end point, with a
 * marker at the end. Draw finds the frame through the root frame's page and places the anchor on
 * it by the end marker's alignment. It then converts the anchor to root coordinates and lets
 * LegendPoints build the path as a chain of relative offsets ending at the end point.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Services;
using Drareno.Alias;
using Drareno.Util;
using Drareno.Collections;

namespace Drareno.Plotting 
{

	#region class Legend
	public class Legend: IAlias
	{
		private FloatRef _position;
		private Pen _pen;
		private string _frameName;
		private bool _atDev;
		private string _aliasKey;
		private EndMarkerAttrib _endMark;
		private LegendPoints _points;
		public Legend(): this(0f, null) {}
		public Legend(float pos, string name) {
			_position = new FloatRef(pos);
			_frameName = name;
			_pen = null;
			_atDev = true;
			_points = new LegendPoints();
			_endMark = new EndMarkerAttrib();
		}
		public string AliasId { 
			get { return "[Legend] Frame="+_frameName; }
		}
		[ReadOnly(true)]
		public string AliasKey {
			get { return _aliasKey; }
      set { _aliasKey=value; }
		}
		public float Position {
			get { return _position.Value; }
			set { _position.Value = value; }
		}
		[Editor(typeof(Drareno.Drawing.Design.PenEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(PenConverterNoStd))]
		public Pen Pen {
			get { return _pen; }
			set {_pen = value; }
		}
		public bool AtDev {
			get { return _atDev; }
			set { _atDev = value; }
		}
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public EndMarkerAttrib EndMarker {
			get { return _endMark; }
      set { 
        // Copies the given values into the existing attribute object through Set instead of
        // replacing the reference.
        _endMark.Set(value);
      }
		}
		public string FrameName {
			get { return _frameName; }
			set { _frameName = value; }
		}
		public LegendPoints Points {
			get { return _points; }
		}
		/// <summary>
		/// When the frame cannot be found, a debug message is logged and only the end marker is
		/// drawn at (ex, ey) with alp. The line also needs a non-null pen.
		/// </summary>
		public void Draw(Graphics gc, IFrame root, float ex, float ey, float alp) {
			IFrame frame=null;
      if (root!=null) { 
        IPage page=root.Page;
        if (page!=null) {
          frame = page.FindFrame(_frameName);
        }
      }
      if (frame==null) {
        Logger.LogDebug(this, "Draw", 
          "Frame not found: root='"+root+"', frameName="+_frameName);
      }
			if (_pen!=null && frame!=null) {
				// len is in y-dev, so we declare the align in dev coord
        double ofsx=0, ofsy=0, w=frame.Width, h=frame.Height;
				// The anchor starts at the frame's top-left (0, 0). In a 100 by 40 frame, Center
				// with Bottom gives (50, 40), which is then mapped from frame to page and from
				// page to root coordinates.
				switch(AlignedAttrib.ToHorAlign(_endMark.Align)) {
					case HorAlign.Center: {
                                ofsx = w/2f; break;
																}
					case HorAlign.Right: {
                                ofsx = w; break;
															 }
				}
				switch(AlignedAttrib.ToVertAlign(_endMark.Align)) {
					case VertAlign.Middle: {
                                   ofsy = h/2f; break;
																 }
					case VertAlign.Bottom: {
                                   ofsy = h; break;
															   }
				}
        frame.ToPageCoord(ref ofsx, ref ofsy);
        root.FromPageCoord(ref ofsx, ref ofsy);
        float sx, sy;
        sx=(float)ofsx;sy=(float)ofsy;

        System.Drawing.Drawing2D.GraphicsPath gp=_points.GetPath(sx, sy, ex, ey);
        gc.DrawPath(_pen, gp);
        // The path is created on each call and disposed right after drawing.
        gp.Dispose();
      }
      MarkerContainer.DrawMarker(gc, null, _endMark.Marker, ex, ey, alp);
		}
		public override string ToString() {
			return AliasId;
		}
	}
	#endregion

	#region class LegendPoints
	public class LegendPoints : ListBase, IList  {
		public LegendPoints(): base() {}
		/// <summary>
		/// The index wraps modulo Count, so with three points index 4 reads point 1; the list must
		/// hold at least one point.
		/// </summary>
		public PointF this[int index] {
			get {  return (PointF) _list[index%_list.Count]; }
			set {  _list[index%_list.Count] = value; }
		}
		public int Add(PointF pt) {
			return _list.Add(pt);
		}
    public int Add(float x, float y) {
      return _list.Add(new PointF(x,y));
    }
		public bool Contains(PointF pt) {
			return _list.Contains(pt);
		}
		public void Insert(int index, PointF pt) {
			_list.Insert(index, pt);
		}
		/// <summary>
		/// Hides the inherited Remove with a PointF overload.
		/// </summary>
		public new void Remove(PointF pt) {
			_list.Remove(pt);
		}

		/// <summary>
		/// Each stored point is an offset from the previous vertex, starting at (bx, by). With
		/// start (10,10), offsets (5,0) and (0,5) and end (20,30), the segments run
		/// (10,10)-(15,10), (15,10)-(15,15), (15,15)-(20,30). With no points the path is a single
		/// line from start to end. The caller disposes the path.
		/// </summary>
		internal System.Drawing.Drawing2D.GraphicsPath GetPath(float bx, float by, float ex, float ey) {
			float x=bx, y=by, x2=bx, y2=by;
			System.Drawing.Drawing2D.GraphicsPath gp= new System.Drawing.Drawing2D.GraphicsPath();
			for (int i=0; i<this.Count; i++) {
				PointF offs=(PointF)_list[i];
				x2 = x+offs.X;
				y2 = y+offs.Y;
				gp.AddLine(x, y, x2, y2);
				x = x2; y = y2;
			}
			gp.AddLine(x2, y2, ex, ey);
      return gp;
		}

		// IList
		object IList.this[int index] {
			get { return this[index]; }
			set { this[index] = (PointF) value; }
		}
		/// <summary>
		/// The object-based members cast to PointF, so a value of another type throws
		/// InvalidCastException.
		/// </summary>
		int IList.Add(object obj) {
			return Add((PointF) obj);
		}
		bool IList.Contains(object obj) {
			return _list.Contains(obj);
		}
		int IList.IndexOf(object obj) {
			return _list.IndexOf(obj);
		}
		void IList.Insert(int index, object obj) {
			Insert(index, (PointF) obj);
		}
		void IList.Remove(object obj) {
			Remove((PointF) obj);
		}

	}
	#endregion 
}
