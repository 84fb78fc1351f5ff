using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Drareno.Util;
using Drareno.Services;
using Drareno.Drawing.Design;
using Drareno.Alias;

namespace Drareno.Drawing
{
	/// <summary>
	/// Base drawable shape with a center position, a rotation angle, pen, fill brush and shadow
	/// offset, drawn in local coordinates after translating and rotating.
	/// </summary>
	[DefaultProperty("Shapes")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class DShape : IShape, IDrawable, IAliasCollection, IAlias
	{
		// Static members
		private static readonly DShape[] EMPTY = new DShape[0];

		/// <summary>
		/// Shared across all shapes and never reset, so each new shape gets a different id suffix;
		/// the counter is not thread safe.
		/// </summary>
		private static int _counter = 0;
		public static int Counter { get { return ++_counter; } }

		/// <summary>
		/// Rounds to the nearest multiple of gridSize, e.g. 7.4 with grid 5 becomes 5 and 7.6
		/// becomes 10; a grid size of zero produces NaN.
		/// </summary>
		protected static void AlignToGrid(ref float val, float gridSize)
		{
			val = (float)System.Math.Round(val/gridSize) * gridSize;
		}

		#region Data members
		// alias
		private string _id;
		private string _key;

		// postion and angle
		private float _phi;
		protected float _x;
		protected float _y;
		
		// Shape attributes
		protected float _offset;
		protected Pen _pen;
		protected Brush _brush;
		#endregion Data members

		#region Shape constructors/destructor	
		public DShape()
		{ 
			Init();
		}

		public DShape(float x, float y)
		{
			Init();
			_x = x;
			_y = y;
		}

		public DShape(float x, float y, float phi)
		{
			Init();
			_x = x;
			_y = y;
			// Assigned through the property so that shapes that cannot rotate keep an angle of
			// zero.
			Phi = phi;
		}

		/// <summary>
		/// Pen and brush are shared with the source shape, not cloned; the copy gets its own new
		/// id.
		/// </summary>
		public DShape(DShape s)
		{
			Init();
			_x = s._x; 
			_y = s._y; 
			_phi = s._phi;
			_pen = s._pen;
			_brush = s._brush;
			_offset = s._offset;
		}

		private void Init() 
		{
			// The id is the runtime type name plus the counter, e.g. "DRect_3".
			_id = base.GetType().Name + "_" + Counter.ToString();
		}
		#endregion Shape constructors/. 

		#region IAlias Implementation
		// properties
		public virtual string AliasId { get { return _id; } }

		[ReadOnly(true)]
		public string AliasKey
		{
			get { return _key; }
			set { _key = value; }
		}

		public virtual ICollection AliasElements { get { return EMPTY; } }
		#endregion IAlias Implementation

		#region Properties
		/// <summary> Bounds used for clipping and the design mode outline. </summary>
		protected abstract RectangleF ClipBounds { get; }

		/// <summary> Default Name is a unique id. </summary>
		public string DefaultName { get { return _id; } }

		/// <summary> The x coordinate of the center of the rectangle. </summary>
		public float X 
		{ 
			set { _x = value; } 
			get { return _x; } 
		}

		/// <summary> The y coordinate of the center of the rectangle. </summary>
		public float Y 
		{ 
			set { _y = value; } 
			get { return _y; } 
		}

		/// <summary> 
		/// The angle of the rectangle measured in degree, 0 is 6 o'clock,
		/// so it points down. Default is 0. 
		/// </summary>
		public float Phi
		{
			get { return _phi; } 
			// Assignments are ignored when CanRotate is false.
			set { if (CanRotate) _phi = RectF.NormAngle(value); }
		}

		/// <summary> Flag indicates wether object can rotate. </summary>
		protected virtual bool CanRotate { get { return true; } }

		/// <summary> Flag indicates wether object can resize. </summary>
		protected virtual bool CanResize { get { return true; } }


		// properties from interface IShape
		//
		/// <summary> Outline pen</summary>
		[Editor(typeof(PenEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(PenConverterNoStd))]
		public Pen Pen
		{
			set { _pen = value; }
			get { return _pen; }
		}

		/// <summary>
		/// Width of pen in user coords.
		/// </summary>
		public float PenWidth
		{
			get 
			{
				if (_pen == null)
					return 0;

				// Thin pens and inset pens count as no width, because an inset stroke stays inside
				// the path.
				if (_pen.Width < 0.01f || _pen.Alignment == PenAlignment.Inset)
					return 0;

				// Returns half the stroke width, the part that reaches outside the path; the
				// setter doubles the value back.
				return PenContainer.GetPenWidth(_pen)/2;
			}
			set 
			{
				if (_pen != null)
					PenContainer.SetPenWidth(_pen, value*2);
			}
		}

		/// <summary> The brush used for painting the background. </summary>
		[TypeConverter(typeof(BrushConverter))]
		[Editor(typeof(BrushEditor), typeof(UITypeEditor))]
		public Brush Brush
		{
			set { _brush = value; }
			get { return _brush; }
		}

		/// <summary> Offset for shadow in x and y direction </summary>
		public float ShadowOffset
		{
			// Negative offsets are clamped to zero, which turns the shadow off.
			set { _offset = System.Math.Max(value, 0f); }
			get { return _offset; }
		}

		/// <summary> Shape name. It is the class name without the 'D'. </summary>
		protected virtual string TypeName { get { return base.GetType().Name.Substring(1); } }
		#endregion Properties

		#region Public shape methods
		/// <summary> 
		/// Scales (=StretchXXX + Stretch) all shape elements by the given factor. 
		/// </summary>
		public virtual void Scale(float factor)
		{
			// Only the position is scaled here; subclasses scale their own sizes.
			_x *= factor;
			_y *= factor;					
		}

		/// <summary> Moves a shape by adding relative coordinates. </summary>
		public void Move(float dx, float dy)
		{
			_x += dx;
			_y += dy;
		}

		/// <summary>
		/// Rotates the shape by the given angle in degrees. The rotation
		/// is counter-clockwise.
		/// </summary>
		public void Rotate(float angle)
		{
			Phi += angle;
		}

		/// <summary> 
		/// Aligns position and size to the given gridsize. 
		/// </summary>
		public virtual void GridAlign(float gridSize, bool alignPos, bool alignSize)
		{
			if (alignPos)
			{
				AlignToGrid(ref _x, gridSize);
				AlignToGrid(ref _y, gridSize);
			}
		}
		#endregion Public shape methods

		#region Drawing methods
		protected virtual Brush GetFillBrush(bool useDefault, bool ignore)
		{
			if (!ignore && _brush != null)
				return _brush;

			if (useDefault)
				return Brushes.White;

			return null;
		}

		protected Matrix Transform(Graphics g)
		{
			Matrix matrix = g.Transform;
			g.TranslateTransform(_x, _y);
			// The angle is negated so that a positive Phi turns counter-clockwise on screen.
			g.RotateTransform(-Phi);

			// Returns the previous transform so callers can restore it when they finish drawing.
			return matrix;
		}

		protected virtual GraphicsPath GetPath()
		{
			return null;
		}

		// implements IDrawable
		public void Draw(Graphics g)
		{
			Draw(g, null);
		}
		
		public virtual void Draw(Graphics g, object context)
		{
			DrawBackground(g, context);

			// draw clip and text for design mode
			DrawContext dc = context as DrawContext;
			if (dc != null && dc.GetBool("Design.DesignMode"))
			{
				// The outline and id are drawn in the shape's rotated frame and the transform is
				// restored before foreground drawing.
				Matrix matrix = Transform(g);

				Pen clipPen = dc.GetPen("Design.ClipPen");
				RectangleF clipBounds = ClipBounds;
				g.DrawRectangle(clipPen, clipBounds.X, clipBounds.Y, clipBounds.Width, clipBounds.Height);

				Brush textBrush = dc.GetBrush("Design.TextBrush");
				Font textFont = FontInfo.ScaleFont(g, dc.GetFont("Design.TextFont"));
				g.DrawString(AliasId, textFont, textBrush, clipBounds.X, clipBounds.Y);

				g.Transform = matrix;
			}

			DrawForeground(g, context);
			DrawBorder(g, context);
		} 

		protected virtual void DrawBackground(Graphics g, object dc)
		{
			DrawContext context = dc as DrawContext;
			bool ignore = context != null && !context.GetBool("DrawBackground");

			GraphicsPath path = GetPath();
			if (path != null)
			{
				// With a shadow the fill falls back to white, so the shadow does not show through
				// an unfilled shape.
				Brush fillBrush = GetFillBrush(Drareno.Util.Math.GreaterEps(_offset), ignore);
				if (fillBrush != null)
				{
					// The shadow is drawn before the fill so that the shape covers it.
					DrawShadow(g, dc, path);

					Matrix matrix = Transform(g);
					g.FillPath(fillBrush, path);
					g.Transform = matrix;
				}
				// The path from GetPath is owned and disposed here.
				path.Dispose();
			}
		}

		protected void DrawShadow(Graphics g, object dc, GraphicsPath path)
		{
			DrawContext context = dc as DrawContext;
			if (context != null && Drareno.Util.Math.GreaterEps(_offset))
			{
				Brush brush = context.GetBrush("ShadowBrush");
				if (brush != null)
				{
					Matrix savedTransform = g.Transform;
					// The shadow is offset before rotating, so it always falls down and right on
					// screen whatever the angle.
					g.TranslateTransform(_x+_offset, _y+_offset);
					g.RotateTransform(-Phi);

					if (_pen != null)
					{
						Pen pen = new Pen(brush, PenWidth);
						g.DrawPath(pen, path);
						pen.Dispose();
					}
    
					// The shadow is filled only when the shape has its own brush; a white default
					// fill is not counted.
					if (GetFillBrush(false, false) != null)
						g.FillPath(brush, path);

					g.Transform = savedTransform;
				}
			}
		}

		protected virtual void DrawForeground(Graphics g, object dc)
		{
			// empty
		}

		protected virtual void DrawBorder(Graphics g, object dc)
		{
			if (_pen == null)
				return;

			GraphicsPath path = GetPath();
			if (path != null)
			{
				Matrix matrix = Transform(g);
				try
				{
					g.DrawPath(_pen, path);
				}
				catch (Exception e)
				{
					Logger.LogError(this, "DrawBorder", "Shape=" + ToString() + ", Pen=" + PenContainer.Instance.ToName(_pen), e);
					Pen p = (Pen)_pen.Clone();
					p.Width = 0;
					g.DrawPath(p, path);
					p.Dispose();
				}

				g.Transform = matrix;
				path.Dispose();
			}
		}
		#endregion Drawing methods

		#region Object overrides
		public override string ToString()
		{
			return AliasId;
		}
		#endregion Object overrides
	}
}
