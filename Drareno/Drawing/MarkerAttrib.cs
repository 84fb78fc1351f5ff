using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Xml.Serialization;
using Drareno.Alias;
using Drareno.Drawing.Design;


namespace Drareno.Drawing
{
	#region public MarkerItem class
	/// <summary>
	/// Base of the marker shapes. Each MarkerId has one shared instance, registered by the static
	/// constructor. Paths are built around the anchor given by TransX and TransY.
	/// </summary>
	public abstract class MarkerItem
	{
		#region protected items
		/// <summary>
		/// Size of the arrow relative to the symbol base size.
		/// </summary>
		protected static readonly float ARR_SIZE = 0.4f;
		/// <summary>
		/// Tan of 15 deg.
		/// </summary>
		protected static readonly float TAN_15 = Drareno.Util.Math.TanF(15.0);
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Registers every concrete subclass in this assembly that has a public parameterless
		/// constructor. Two items with the same MarkerId make SortedList.Add throw, which fails
		/// type initialization.
		/// </summary>
		static MarkerItem()
		{   // List of known markers
			_items = new SortedList();

			// Traverse assembly to register all markers
			Assembly assembly = typeof(MarkerItem).Assembly;
			foreach (Type type in assembly.GetTypes())
				if (!type.IsAbstract && typeof(MarkerItem).IsAssignableFrom(type))
				{
					ConstructorInfo ctor = type.GetConstructor(Type.EmptyTypes);
					if (ctor != null)
					{
						MarkerItem marker = (MarkerItem)ctor.Invoke(Type.EmptyTypes);
						_items.Add(marker._id, marker);
					}
				}
		}

		protected MarkerItem(MarkerId id)
		{
			_id = id;
		}
		#endregion

		#region public properties
		public MarkerId MarkerId { get { return _id; }}

		/// <summary>
		/// Gets the X-coordinate of the symbol's base coordinates ('anchor'), relative to the 
		/// symbol rectangle.
		/// </summary>
		public virtual float TransX { get { return 0.5f; }}

		/// <summary>
		/// Gets the Y-coordinate of the symbol's base coordinates ('anchor'), relative to the 
		/// symbol rectangle.
		/// </summary>
		public virtual float TransY { get { return 0.5f; }}
		#endregion

		#region public methods
		public static MarkerItem Lookup(MarkerId id)
		{
			// Returns null for an id that has no registered item.
			return _items[id] as MarkerItem;
		}

		/// <summary>
		/// Returns a new path in coordinates relative to the anchor. The caller owns and disposes
		/// it.
		/// </summary>
		public abstract GraphicsPath GetPath(float w, float h, float penWidth, bool filled);
		#endregion

		#region protected methods
		protected void GetAsterisk(GraphicsPath path, float m2, int n)
		{
			GetAsterisk(path, m2, n, 0.0);
		}

		protected void GetAsterisk(GraphicsPath path, float m2, int n, double offset)
		{
			// Each of the n rays is a bar of half-thickness m2/5. With m2=10, linet is 2 and each
			// bar extends 8 beyond its base points.
			float l = m2;
			float linet = m2 / 5.0F;
			for (int i = 0; i < n; i++)
			{
				// Subtracting PI/2 points the first ray straight up, since y grows downward.
				// offset rotates all rays by that many degrees.
				double alpha = i * 2 * Math.PI/ n - (Math.PI / 2) + 
					offset * Math.PI / 180.0;
				double alpha1 = alpha - Math.PI / n;
				double alpha2 = alpha + Math.PI / n;

				float xa1 = (float)(linet * Math.Cos(alpha1));
				float ya1 = (float)(linet * Math.Sin(alpha1));
				float xd = (float)((l - linet) * Math.Cos(alpha));
				float yd = (float)((l - linet) * Math.Sin(alpha));

				float xa2 = (float)(linet * Math.Cos(alpha2));
				float ya2 = (float)(linet * Math.Sin(alpha2));
				path.AddLine(xa1, ya1, xa1 + xd, ya1 + yd);

				path.AddLine(xa1 + xd, ya1 + yd, xa2 + xd, ya2 + yd);
				path.AddLine(xa2 + xd, ya2 + yd, xa2, ya2);
			}
			path.CloseFigure();
		}

		protected void GetStar(GraphicsPath path, float m2, int n, bool sep)
		{
			float l = m2;
			// The inner radius is 0.38 of the outer. With sep, each point is also closed through
			// the centre as a separate figure.
			float linet = m2 * 0.38f;
			for (int i = 0; i < n; i++)
			{
				double alpha = i * 2 * Math.PI / n - Math.PI / 2;
				double alpha1 = alpha - Math.PI / n;
				double alpha2 = alpha + Math.PI / n;

				float xinner1 = (float)(linet * Math.Cos(alpha1));
				float yinner1 = (float)(linet * Math.Sin(alpha1));
				float xouter = (float)(l * Math.Cos(alpha));
				float youter = (float)(l * Math.Sin(alpha));

				float xinner2 = (float)(linet * Math.Cos(alpha2));
				float yinner2 = (float)(linet * Math.Sin(alpha2));
				path.AddLine(xinner1, yinner1, xouter, youter);
				if (sep)
				{
					path.AddLine(xouter, youter, 0.0f, 0.0f);
					path.AddLine(0.0f, 0.0f, xinner1, yinner1);
					path.CloseFigure();
				}
				path.AddLine(xouter, youter, xinner2, yinner2);
			}
			path.CloseFigure();
		}

		protected void GetPolygon(GraphicsPath path, float m2, int n)
		{
			PointF[] pts = new PointF[n];
			// r = m2 / cos(PI/n), so every edge touches the circle of radius m2. Vertices start at
			// angle PI/n, which puts a flat edge on top. For n=4 this gives a square with
			// half-side m2.
			float r = (float)(m2 * Math.Sqrt(1 +
				Math.Tan(Math.PI / n) * Math.Tan(Math.PI / n)));
			for (int i = 0; i < n; i++)
			{
				double alpha = Math.PI / n * (2 * i + 1);
				pts[i].X = (float)(r * Math.Sin(alpha));
				pts[i].Y = (float)(-r * Math.Cos(alpha));
			}
			path.AddPolygon(pts);
			path.CloseFigure();
		}
		#endregion

		#region System.Object overridables
		/// <summary>
		/// Returns a string representing the symbol's identifier.
		/// </summary>
		/// <returns>A string that can be parsed by <see cref="MarkerAttrib.ParseMarkerId(string)"/></returns>
		public override string ToString()
		{ return _id.ToString(); }
		#endregion
	
		#region data members
		MarkerId _id;
		static SortedList _items;
		#endregion
	}
	#endregion

	#region internal class items
	#region NoMarkerItem
	class NoMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public NoMarkerItem() : base(MarkerId.NoMrk) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// No marker - just make small dot
			GraphicsPath gp = new GraphicsPath();
			// A fixed dot 2 units across, whatever the rectangle size.
			gp.AddEllipse(-1.0f, -1.0f, 2.0f, 2.0f);
			return gp;
		}
		#endregion
	}
	#endregion
	#region CrossHairMarkerItem
	class CrossHairMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public CrossHairMarkerItem() : base(MarkerId.Csh) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// CrossHair - huge cross
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2;
			// CloseFigure keeps the two strokes separate, so they are not joined into one
			// polyline.
			gp.AddLine(-m2, 0.0f, m2 , 0.0f);
			gp.CloseFigure();
			gp.AddLine(0.0f, -m2 , 0.0f, m2);
			return gp;
		}
		#endregion
	}
	#endregion
	#region ArwMarkerItem
	class ArwMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public ArwMarkerItem() : base(MarkerId.Arw) {}
		#endregion

		#region public properties
		/// <summary>
		/// The anchor is at the left edge, where the arrow tip sits.
		/// </summary>
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Arrow - cross-like arrow
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float penw2 = 2 * penWidth;
			// Head length is 0.4 of the smaller side, capped at 3. dz = dd * tan 15 gives a
			// 30-degree head, so m=5 gives dd=2 and dz of about 0.54.
			float dd = (float)Math.Min((double)(ARR_SIZE * m), (double)3);
			float dz = dd * TAN_15;
			// Filled joins both head lines into one figure, which CloseFigure turns into a
			// triangle. Outlined keeps them as separate strokes with no back edge. The tip is set
			// back from 0 by penw2, the full pen width, since PenWidth holds half of it.
			if (filled)
			{
				gp.AddLine(dd, dz, penw2, 0);
				gp.AddLine(penw2, 0, dd, -dz);
			}
			else
			{
				gp.AddLine(dd, dz, penw2, 0);
				gp.CloseFigure();
				gp.AddLine(penw2, 0, dd, -dz);
			}
			gp.CloseFigure();
			gp.AddLine(0.0f, 0.0f, w, 0.0f);
			return gp;
		}
		#endregion
	}
	#endregion
	#region ArrowMarkerItem
	class ArrowMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public ArrowMarkerItem() : base(MarkerId.Arrow) {}
		#endregion

		#region public properties
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Arrow - arrowhead
			GraphicsPath gp = new GraphicsPath();		
			float m = (float)Math.Min(w, h);
			float penw2 = 2 * penWidth;
			// Since m <= w, r is at least w/8 and stays positive. For w=40 and h=10, r = min(5,
			// 8.75) = 5, so the head ends at x=10 and the shaft is about 3.3 thick.
			float r = (float)Math.Min(m / 2, w / 4 - m / 8);
			float d = r + r;
			float dd = r / 3;
			gp.AddLine(penw2, 0, d, -r);
			gp.AddLine(d, -r, d, -dd);
			gp.AddLine(d, -dd, w, -dd);
			gp.AddLine(w, -dd, w, dd);
			gp.AddLine(w, dd, d, dd);
			gp.AddLine(d, dd, d, r);
			gp.AddLine(d, r, penw2, 0);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region CircleMarkerItem
	class CircleMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public CircleMarkerItem() : base(MarkerId.Cir) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Circle - big curcle with diameter of the s size
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			// The diameter is the smaller side, centred on the anchor.
			gp.AddEllipse(-m2, -m2, m, m);
			return gp;
		}
		#endregion
	}
	#endregion
	#region BoxMarkerItem
	class BoxMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public BoxMarkerItem() : base(MarkerId.Box) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Box - big square with size of the s size
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;			
			gp.AddRectangle(new RectangleF(-m2, -m2, m, m));
			return gp;
		}
		#endregion
	}
	#endregion
	#region AstMarkerItem
	class AstMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public AstMarkerItem() : base(MarkerId.Ast) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Asterisk - six lines crossing at the center
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			for (int i = 0; i < 6; i++)
			{	// draw 6 line asterisk
				// Lines at 30-degree steps through the centre give 12 ray ends. Putting sin on x
				// makes the first line vertical.
				float x = (float)(Math.Sin(i * Math.PI / 6) * m2);
				float y = (float)(Math.Cos(i * Math.PI / 6) * m2);
				gp.AddLine(-x, -y, x, y);
				gp.CloseFigure();
			}
			return gp;
		}
		#endregion
	}
	#endregion
	#region AsteriskMarkerItem
	class AsteriskMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public AsteriskMarkerItem() : base(MarkerId.Asterisk) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Asterisk - six rays of an outlined star
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			// Six bar rays; DoubleAsteriskMarkerItem uses 12.
			GetAsterisk(gp, m2, 6);
			return gp;
		}
		#endregion
	}
	#endregion
	#region DoubleAsteriskMarkerItem
	class DoubleAsteriskMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public DoubleAsteriskMarkerItem() : base(MarkerId.DoubleAsterisk) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Double asterisk
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			GetAsterisk(gp, m2, 12);
			return gp;
		}
		#endregion
	}
	#endregion
	#region CaretMarkerItem
	class CaretMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public CaretMarkerItem() : base(MarkerId.Crt) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Squashed diamond
			GraphicsPath gp = new GraphicsPath();			
			float m = (float)Math.Min(w, h);
			float m2 = (float)m/2;
			// The horizontal half-extent is 0.75 of the vertical one.
			float m75 = 0.75F * m2;
			gp.AddLine(m75, 0.0f, 0.0f, m2);
			gp.AddLine(0.0f, m2, -m75, 0.0f);
			gp.AddLine(-m75, 0.0f, 0.0f, -m2);
			gp.AddLine(0.0f, -m2, m75, 0.0f);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region YLinMarkerItem
	class YLinMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public YLinMarkerItem() : base(MarkerId.YLin) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Just a line in vertical direction
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2;
			gp.AddLine(0.0f, -m2, 0.0f, m2);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region RLinMarkerItem
	class RLinMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public RLinMarkerItem() : base(MarkerId.RLin) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Just a line in vertical direction
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2;
			gp.AddLine(0.0f, -m2, 0.0f, m2);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region SecMarkerItem
	class SecMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public SecMarkerItem() : base(MarkerId.Sec) {}
		#endregion

		#region public properties
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Section - primer with horizontal and vertical lines
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			float d = 2 * penWidth;
			// Unlike Arw, the head length here has no cap of 3. The shaft starts at the tip, d.
			float dd = ARR_SIZE * m;
			float dz = dd * TAN_15;
			PointF[] ptsd = new PointF[3];
			ptsd[0].X = d;
			ptsd[0].Y = 0.0f;
			ptsd[1].X = dd;
			ptsd[1].Y = dz;
			ptsd[2].X = dd;
			ptsd[2].Y = -dz;
			gp.AddPolygon(ptsd);
			gp.CloseFigure();
			gp.AddLine(0.0f, -m2, 0.0f, m2);
			gp.CloseFigure();
			gp.AddLine(d, 0.0f, w, 0.0f);
			return gp;
		}
		#endregion
	}
	#endregion
	#region SectionMarkerItem
	class SectionMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public SectionMarkerItem() : base(MarkerId.Section) {}
		#endregion

		#region public properties
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Section - primer with horizontal and vertical lines
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float m2 = m / 2.0f;
			float d = 2 * penWidth;
			float dd = ARR_SIZE * m;
			float dz = dd * TAN_15;
			PointF[] ptsd = new PointF[3];
			ptsd[0].X = d;
			ptsd[0].Y = 0.0f;
			ptsd[1].X = dd;
			ptsd[1].Y = dz;
			ptsd[2].X = dd;
			ptsd[2].Y = -dz;
			gp.AddPolygon(ptsd);
			gp.CloseFigure();
			gp.AddLine(0.0f, -m2, 0.0f, m2);
			gp.CloseFigure();
			// The shaft starts at the head's base, dd, rather than at the tip as in Sec.
			gp.AddLine(dd, 0.0f, w, 0.0f);
			return gp;
		}
		#endregion
	}
	#endregion
	#region TriangleMarkerItem
	class TriangleMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public TriangleMarkerItem() : base(MarkerId.Tri) {}
		#endregion

		#region public properties
		/// <summary>
		/// With TransY 0 and TransX 0.5, the apex sits at the top centre and the triangle extends
		/// down by m.
		/// </summary>
		public override float TransY { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Isosceles triangle anchored at its apex
			GraphicsPath gp = new GraphicsPath();
			float m = (float)Math.Min(w, h);
			float md = (float)0.3 * m;
			gp.AddLine(0.0f, 0.0f, md, m);
			gp.AddLine(md, m, -md, m);
			gp.AddLine(-md, m, 0.0f, 0.0f);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region DoubleTriangleMarkerItem
	class DoubleTriangleMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public DoubleTriangleMarkerItem() : base(MarkerId.DoubleTriangle) {}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Two triangles joined at their apexes
			GraphicsPath gp = new GraphicsPath();
			// Here m is half the smaller side. The crossing diagonals form two triangles meeting
			// at the origin, spanning -m to m vertically.
			float m = (float)Math.Min(w, h) / 2;
			float md = (float)0.3 * m;
			gp.AddLine(-md, -m, md, m);
			gp.AddLine(md, m, -md, m);
			gp.AddLine(-md, m, md, -m);
			gp.AddLine(md, -m, -md, -m);
			gp.CloseFigure();
			return gp;
		}
		#endregion
	}
	#endregion
	#region DAwMarkerItem
	class DAwMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public DAwMarkerItem() : base(MarkerId.DAw) {}
		#endregion

		#region public properties
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Double arrow - line with arrowheads at both ends
			GraphicsPath gp = new GraphicsPath();			
			float m = (float)Math.Min(w, h);
			float penw2 = 2 * penWidth;
			float dd = (float)Math.Min((double)(ARR_SIZE * m), (double)3);
			float dz = dd * TAN_15;
			if (filled) {
				gp.AddLine(dd, dz, penw2, 0);
				gp.AddLine(penw2, 0, dd, -dz);
				gp.CloseFigure();
				// The second head mirrors the first, with its tip set back by penw2 from x=w.
				gp.AddLine(w - dd, dz, w - penw2, 0);
				gp.AddLine(w - penw2, 0, w - dd, -dz);
			}
			else	{
				gp.AddLine(dd, dz, penw2, 0);
				gp.CloseFigure();
				gp.AddLine(penw2, 0, dd, -dz);
				gp.CloseFigure();
				gp.AddLine(w - dd, dz, w - penw2, 0);
				gp.CloseFigure();
				gp.AddLine(w - penw2, 0, w - dd, -dz);
			}
			gp.CloseFigure();
			gp.AddLine(0.0f, 0.0f, w, 0.0f);
			return gp;
		}
		#endregion
	}
	#endregion
	#region DoubleArrowMarkerItem
	class DoubleArrowMarkerItem : MarkerItem
	{
		#region constructors/destructors
		public DoubleArrowMarkerItem() : base(MarkerId.DoubleArrow) {}
		#endregion

		#region public properties
		public override float TransX { get { return 0.0f; }}
		#endregion

		#region implementation of abstract methods
		public override GraphicsPath GetPath(float w, float h, float penWidth, bool filled)
		{	// Double arrow - block arrow with heads at both ends
			GraphicsPath gp = new GraphicsPath();			
			float m = (float)Math.Min(w, h);
			float penw2 = 2 * penWidth;
			// Same sizing as ArrowMarkerItem. For w=40 and h=10, r=5 and d=10, so the shaft runs
			// from 10 to 30.
			float r = (float)Math.Min(m / 2, w / 4 - m / 8);
			float d = r + r;
			float dd = r / 3;
			gp.AddLine(penw2, 0, d, -r);
			gp.AddLine(d, -r, d, -dd);
			gp.AddLine(d, -dd, w - d, -dd);
			gp.AddLine(w - d, -dd, w - d, -r);
			gp.AddLine(w - d, -r, w - penw2, 0);
			gp.AddLine(w - penw2, 0, w - d, r);
			gp.AddLine(w - d, r, w - d, dd);
			gp.AddLine(w - d, dd, d, dd);
			gp.AddLine(d, dd, d, r);
			gp.AddLine(d, r, penw2, 0);
			gp.CloseFigure();
			return gp;
		}	
		#endregion
	}
	#endregion
	#endregion

	/// <summary>
	/// Describes how the symbol is drawn in the given rectangle with the given 
	/// graphics device context.
	/// </summary>
	public class MarkerAttrib : IAliasLeaf, IScaledDrawable
	{
		#region public ParseMarkerId static function
		public static MarkerId ParseMarkerId(string mark)
		{
			try
			{
				// Case-insensitive. Any parse failure, including a null string, yields NoMrk.
				return (MarkerId)Enum.Parse(typeof(MarkerId), mark, true);
			}
			catch (Exception)
			{	// Do nothing
			}
			return MarkerId.NoMrk;
		}
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="MarkerAttrib"/> class.
		/// </summary>
		public MarkerAttrib() { MarkerId = MarkerId.Asterisk; }


		/// <summary>
		/// Initializes a new instance of the <see cref="MarkerAttrib"/> class.
		/// </summary>
		public MarkerAttrib(MarkerId id) { MarkerId = id; }


		/// <summary>
		/// Initializes a new instance of the <see cref="MarkerAttrib"/> class from the given 
		/// instance.
		/// </summary>
		/// <param name="attrib">Source instance.</param>
		public MarkerAttrib(MarkerAttrib attrib) { Set(attrib); }
		#endregion

		#region public properties
		/// <summary>
		/// Yields "[MarkerAttrib]", or the subclass name in brackets.
		/// </summary>
		public string AliasId { get { return '[' + GetType().Name + ']'; } }

		[ReadOnly(true)]
		public string AliasKey { get { return _aliasKey; } set { _aliasKey = value; } }

		public virtual object AliasValue
		{
			// Stored as the enum name. The setter ignores values that are not strings.
			get { return _item.MarkerId.ToString(); }
			set
			{
				string enumString = value as string;
				if (enumString != null)
				{
					MarkerId id = ParseMarkerId(enumString);
					_item = MarkerItem.Lookup(id);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="MarkerId"/> for the marker symbol.
		/// </summary>
		public MarkerId MarkerId
		{
			get { return _item.MarkerId; }
			set { _item = MarkerItem.Lookup(value); }
		}

		/// <summary>
		/// Gets or sets the graphical pen to draw border of the symbol. <see langword="null"/> means 
		/// no border is drawn.
		/// </summary>
		[Editor(typeof(PenEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(PenConverterNoStd))]
		public Pen Pen { get { return _pen; } set { _pen = value; } }

		/// <summary>
		/// Gets or sets the brush to fill the interior of the symbol. <see langword="null"/> 
		/// means no filling is done. By default, no filling is made.
		/// </summary>
		[Editor(typeof(BrushEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(BrushConverter))]
		public Brush Brush { get { return _brush; } set { _brush = value; } }

		/// <summary>
		/// Gets or sets the value indicating whether the symbol is filled with the brush.
		/// </summary>
		public bool Filled { get { return _filled; } set { _filled = value; } }

		/// <summary>
		/// Width in device-independent units that the symbol adds to its perimeter when 
		/// it is drawn with a pen, <see cref="Pen"/>.
		/// </summary>
		/// <remarks>
		/// When Pen is <value>null</value>, the width is equal to zero.
		/// </remarks>
		public float PenWidth
		{
			get
			{
				// Half the width from PenContainer, so a 4-unit pen gives 2. It is zero with no
				// pen, a width under 0.01, or Inset alignment, since an inset stroke stays inside
				// the outline.
				return ((_pen != null) && (_pen.Width >= 0.01f) && 
					(_pen.Alignment != PenAlignment.Inset)) ? 
					PenContainer.GetPenWidth(_pen) / 2.0f : 0.0f;
			}
			// Doubles the value back to a full pen width. It has no effect when there is no pen.
			set { if (_pen != null) PenContainer.SetPenWidth(_pen, value * 2.0f); }
		}
		#endregion

		#region public methods
		public void Set(MarkerAttrib attr)
		{
			MarkerId = attr.MarkerId;
			// Pen and Brush are assigned by reference, so both instances share the same objects.
			// AliasKey is not copied.
			Pen = attr.Pen;
			Brush = attr.Brush;
			Filled = attr.Filled;
		}
		#endregion
		
		#region implementation of IScaledDrawable's methods
		/// <summary>
		/// Gets the minimum size of the symbol rectangle to be drawn by 
		/// <see cref="Draw(Graphics, float, float)"/> method.
		/// </summary>
		/// <param name="g">DC to calculate dimensions.</param>
		/// <param name="context">Not in use at all.</param>
		/// <returns>Zeros so this instance is resizeable (<see cref="SizeF.IsEmpty"/> is true).</returns>
		public SizeF GetMinimumSize(Graphics g, object context)
		{
			return new SizeF();
		}


		/// <summary>
		/// Draws the symbol in the given rectange with no context.
		/// </summary>
		/// <param name="g">Graphics device context to draw in.</param>
		/// <param name="width">Width of the rectangle in <see cref="Scaling.LayoutUnit"/>.</param>
		/// <param name="height">Height of the rectangle in <see cref="Scaling.LayoutUnit"/>.</param>
		public void Draw(Graphics g, float width, float height)
		{
			Draw(g, width, height, null);
		}
		#endregion

		#region System.Object overridables
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="MarkerAttrib"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="MarkerAttrib"/>.</returns>
		public override string ToString()
		{
			return MarkerId.ToString();
		}
		#endregion

		#region public drawing methods
		public void Draw(Graphics g, float width, float height, object dc)
		{
			// When Filled and a pen is set, the interior uses the pen's brush instead of Brush.
			// Otherwise Brush is used, and null means no fill.
			Brush fillBrush = _filled && _pen != null ? _pen.Brush : _brush;
			if (_pen != null || fillBrush != null)
			{	// Draw symbol at the center
				// Filled also changes the geometry of the arrow items.
				GraphicsPath gp = _item.GetPath(width, height, PenWidth, Filled);
				// Translate the symbol to adjust center
				Matrix savedMatrix = g.Transform;
				// Moves the origin to the anchor. For a centred item in a 20x10 rectangle the
				// origin moves to (10, 5). The saved matrix restores the caller's transform
				// afterwards.
				g.TranslateTransform(_item.TransX * width, _item.TransY * height);
				if (fillBrush != null)
					g.FillPath(fillBrush, gp);
				if (_pen != null)
					g.DrawPath(_pen, gp);
				// Rollback transform
				g.Transform = savedMatrix;
				// GetPath returns a new path on every call, so it is disposed here.
				gp.Dispose();
			}
		}
		#endregion

		#region data members
		string _aliasKey;
		MarkerItem _item;
		bool _filled;
		Brush _brush;
		Pen _pen; 
		#endregion
	}
}
