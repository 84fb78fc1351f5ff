/*
 * Defines concrete drawing shapes: a circle, a circle segment drawn as a pie or an arc, an
 * ellipse, and a rectangle that carries an image. The circle, segment and ellipse build their
 * outlines as a GraphicsPath in local coordinates. These are placed by translating to X, Y and
 * rotating by -Phi, as the arc shadow code does. The segment reuses the circle's radius handling
 * and adds a clamped sweep angle plus its own shadow for arcs. The image shape forwards all image
 * settings to one ImageAttrib, which it draws in the foreground and scales with the shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Util;
using Drareno.Alias;
using Drareno.Services;

namespace Drareno.Drawing {

   #region DCircle

   /// <summary>
   /// Drawing2D Circle Shape.
   /// </summary>
   public class DCircle : DShape {
      
      #region Structure

      public DCircle() {
      }

      public DCircle(float x, float y, float rad) : base(x, y) {
         _rad = rad;
      }

      public DCircle(DCircle c) : base(c) {
         _rad = c._rad;
      }
      #endregion

      #region Properties
        
      /// <summary>
      /// Radius
      /// </summary>
      public float Radius {
         get { return _rad; }
         set { _rad = value; }
      }
      #endregion

      #region Implementation

      /// <summary>
      /// X and Y act as the centre, since GetPath centres the circle on the origin.
      /// </summary>
      protected float _rad;

      public void Set(float x, float y, float rad) {
         _x = x;
         _y = y;
         _rad = rad;
      }

      /// <summary>
      /// The radius is scaled with the same factor as the base; for example, radius 4 with factor
      /// 1.5 becomes 6.
      /// </summary>
      public override void Scale(float factor) {
         base.Scale(factor);
         _rad *= factor;
      }

      public override void GridAlign(float gridSize, bool alignPos, bool alignSize) {
         // The radius snaps to half the grid so the diameter follows whole grid steps. This runs
         // before the position step so the corner computed below uses the final radius.
         if (alignSize) {
            DShape.AlignToGrid(ref _rad, gridSize/2);
         }
         if (alignPos) { 
            // The top-left corner of the bounding box is aligned rather than the centre, and the
            // centre is then rebuilt from it. For example, centre (23, 17) with radius 5 aligns
            // the corner (18, 12), then adds 5 back.
            float x = _x-_rad;
            float y = _y-_rad;
            DShape.AlignToGrid(ref x, gridSize);
            DShape.AlignToGrid(ref y, gridSize);
            _x = x+_rad;
            _y = y+_rad;
         }
      }


      protected override GraphicsPath GetPath()  {
         GraphicsPath gp = new GraphicsPath();
         float dia = _rad+_rad;
         gp.AddEllipse(-_rad, -_rad, dia, dia);
         return gp;
      }

      /// <summary>
      /// The pen width is added to the radius on every side; for example, radius 10 and PenWidth 2
      /// give the square (-12, -12, 24, 24).
      /// </summary>
      protected override RectangleF ClipBounds {
         get {
            float x = _rad+PenWidth;
            float y = x+x;
            return new RectangleF(-x, -x, y, y);
         }
      }

      public override string ToString() {
         return base.ToString()+Strings.FormatXY(X, Y) + "; rad=" + Strings.Format(_rad);
      }
      #endregion
   }
   #endregion   
   #region DCircleSegment

   /// <summary>
   /// Circle Segment Shape.
   /// </summary>
   public class DCircleSegment : DCircle {
      
      #region Structure

      public DCircleSegment() {
      }

      public DCircleSegment(float x, float y, float rad, float phi, float sweep) : base(x,y,rad) {
         Phi         = phi;
         // Assigned through the property so the sweep is clamped even in constructors.
         SweepAngle  = sweep;
      }

      public DCircleSegment(float x, float y, float rad, float phi, float sweep, bool arc) : base(x,y,rad) {
         Phi         = phi;
         SweepAngle  = sweep;
         _arc        = arc;
      }

      public DCircleSegment(DCircleSegment c) : base(c) {
         SweepAngle = c._sweep;
         _arc       = c._arc;
      }

      #endregion

      #region Properties
        
      /// <summary>
      /// Is Arc (as opposed to Pie).
      /// </summary>
      public bool IsArc {
         get { return _arc; }
         set { _arc = value; }
      }

      /// <summary>
      /// Sweep Angle
      /// </summary>
      public float SweepAngle {
         get { return _sweep; }
         // Clamped to one full turn either way: 400 becomes 360 and -500 becomes -360.
         set { _sweep = System.Math.Min(System.Math.Max(value, -360.0F), 360.0F); }
      }

      protected override string TypeName {
         get { return (_arc) ? "Arc" : "CircleSegment"; }
      }
      #endregion

      #region Implementation

      private float  _sweep;
      private bool   _arc;

      public void Set(float x, float y, float rad, float phi, float sweep) {
         _x    = x;
         _y    = y;
         _rad  = rad;
         Phi   = phi;
         SweepAngle = sweep;
      }

      protected override GraphicsPath GetPath()  {
         GraphicsPath gp = new GraphicsPath();
         // When GreaterEps rejects the radius, an empty path is returned and nothing is drawn.
         if (Drareno.Util.Math.GreaterEps(_rad)) {
            float dia = _rad+_rad;
            if (IsArc) {
               // Starts at angle 0 and sweeps by -_sweep. GDI+ measures angles clockwise with y
               // pointing down, so negating makes a positive sweep run counterclockwise on screen.
               // Phi comes from the transform, not from here.
               gp.AddArc(-_rad, -_rad, dia, dia, 0, -_sweep);
            } else {
               gp.AddPie(-_rad, -_rad, dia, dia, 0, -_sweep);
            }
         }
         return gp;
      }

      protected override void DrawBackground(Graphics g, object dc)  {
         // Pies use the base background. For arcs, a shadow copy of the arc is drawn here, shifted
         // by _offset. This happens only when a pen exists and GreaterEps accepts both the offset
         // and the radius.
         if (!IsArc) {
            base.DrawBackground(g, dc);
         } else if (_pen != null && Drareno.Util.Math.GreaterEps(_offset) && Drareno.Util.Math.GreaterEps(_rad)) { 
            DrawContext context = dc as DrawContext;
            if (context != null) {
               
               SolidBrush shadowbrush = context.GetBrush("ShadowBrush") as SolidBrush;
               if (shadowbrush != null) { 

                  // Works on a clone so the shape's own pen keeps its colour; the clone is
                  // disposed at the end.
                  Pen            pen = (Pen)_pen.Clone();
                  pen.Color = shadowbrush.Color;

                  // The transform is saved here and restored after drawing, so later drawing is
                  // not shifted or rotated by the shadow.
                  Matrix mat = g.Transform;
                  g.TranslateTransform(_x+_offset, _y+_offset);
                  g.RotateTransform(-Phi);
                  float dia = _rad+_rad;
                  try {
                     g.DrawArc(pen, -_rad, -_rad, dia, dia, 0, -_sweep);
                  } catch (Exception ex) {
                     Logger.LogError(this, "DrawBackground", "Shape="+this.ToString()+", Pen="+PenContainer.Instance.ToName(pen), ex);
                     // After logging, draws once more with width 0, which GDI+ draws as a
                     // one-pixel line; a failure on that second call is not caught.
                     pen.Width = 0;
                     g.DrawArc(pen, -_rad, -_rad, dia, dia, 0, -_sweep);
                  }
                  g.Transform = mat;
                  pen.Dispose();
               }
            }
         }
      }

      public override string ToString() {
         return base.ToString()+Strings.FormatPhi(Phi) + "; sweep=" + Strings.Format(_sweep);
      }
      #endregion
   }
   #endregion

   #region DEllipse
   /// <summary>
   /// Ellipse Shape.
   /// </summary>
   public class DEllipse : DRectBase {

      #region Structure

      public DEllipse() {
      }

      public DEllipse(float x, float y, float w, float h) : base(x, y, w, h) {
      }

      public DEllipse(float x, float y, float w, float h, float phi) : base(x, y, w, h, phi) {
      }

      public DEllipse(RectF r) : base(r) {
      }

      public DEllipse(DEllipse c) : base(c) {
      }

      /// <summary>
      /// Unlike the circle paths, the ellipse fills the box from (0, 0) to (_w, _h), so its local
      /// origin is a corner.
      /// </summary>
      protected override GraphicsPath GetPath()  {
         GraphicsPath gp = new GraphicsPath();
         gp.AddEllipse(0, 0, _w, _h);
         return gp;
      }
      #endregion
   }
   #endregion

   #region DImageShape

   /// <summary>
   /// Shape with an image.
   /// </summary>
   public class DImageShape : DRect, IImageShape {
      
      #region Structure

      private ImageAttrib _attrib = new ImageAttrib();

      public DImageShape() {
      }

      public DImageShape(float x, float y, float phi) : base(x,y,phi) {
      }

      public DImageShape(float x, float y, float w, float h, float phi) : base(x,y,w,h,phi) {
      }

      public DImageShape(RectF r) : base(r) {
      }

      public DImageShape(float x, float y, float phi, Image im) : base(x,y,phi) {
         Image = im;
      }

      public DImageShape(float x, float y, float w, float h, float phi, Image im) : base(x,y,w,h,phi) {
         Image = im;
      }

      public DImageShape(RectF r, Image im) : base(r) {
         Image = im;
      }

      public DImageShape(float x, float y, float phi, ImageAttrib attrib) : base(x,y,phi) {
         // Copies the settings into the shape's own ImageAttrib through Set instead of storing the
         // argument.
         _attrib.Set(attrib);
      }

      public DImageShape(float x, float y, float w, float h, float phi, ImageAttrib attrib) : base(x,y,w,h,phi) {
         _attrib.Set(attrib);
      }

      public DImageShape(RectF r, ImageAttrib attrib) : base(r) {
         _attrib.Set(attrib);
      }

      public DImageShape(DImageShape t) : base(t) {
         _attrib.Set(t._attrib);
      }

      private void Init() {
         _attrib = new ImageAttrib();
      }
      #endregion

      #region Properties
        
      /// <summary>
      /// Exposes the whole attribute object so ImageShapeFormatter can write and read it as one XML
      /// element.
      /// </summary>
      internal ImageAttrib ImageAttrib  {
         get { return _attrib; }
         set { _attrib = value; }
      }

      [System.ComponentModel.TypeConverter(typeof(Design.ImageConverter))]
      public  string ImageName  {
         get { return _attrib.ImageName; }
         set { _attrib.ImageName= value;  }
      }

      public  Image Image  {
         get { return _attrib.Image; }
         set { _attrib.Image= value;  }
      }
      
      public  float ImageScale  {
         get { return _attrib.ImageScale; }
         set { _attrib.ImageScale= value;  }
      }

      public  ImageAlign ImageAlign  {
         get { return _attrib.ImageAlign; }
         set { _attrib.ImageAlign= value;  }
      }

      public Align Align {
         get { return _attrib.Align; }
         set { _attrib.Align= value;  }
      }

      public HorAlign HorAlign {
         get { return _attrib.HorAlign; }
         set { _attrib.HorAlign= value;  }
      }

      public VertAlign VertAlign {
         get { return _attrib.VertAlign; }
         set { _attrib.VertAlign= value;  }
      }

      public object AliasValue {
         get { return _attrib.AliasValue; }
         set { _attrib.AliasValue= value;  }
      }
      #endregion

      #region Implementation

      public override void Scale(float factor) {
         // The image scale grows with the shape; for example, ImageScale 1.5 with factor 2 becomes
         // 3 before the base scaling runs.
         _attrib.ImageScale *= factor;
         base.Scale(factor);
      }

      protected override void DrawForeground(System.Drawing.Graphics g, object dc)
      {
         if (Image != null) {
            // The matrix returned by Transform and the clip saved on the next line are both set
            // back on g afterwards, so later drawing starts from the state before this method.
            Matrix mat = Transform(g);
            Region reg = g.Clip;
            SizeF  clip = ClipForeground(g);
            // The image is laid out in the width and height that ClipForeground returns; a dc that
            // does not implement IImageAlignable is passed as null.
            _attrib.Draw(g, clip.Width, clip.Height, dc as IImageAlignable);
            g.Clip      = reg;
            g.Transform = mat;
         }
      }

      public override string ToString() {
         // Joins the alignments that are not None with "; ". For example, both set gives ";
         // align=(A; B)" after the base text. When both are None, the base text is returned
         // unchanged.
         string align = ""; 
         if (_attrib.Align != Align.None) {
            align = _attrib.Align.ToString();
         }
         if (_attrib.ImageAlign != ImageAlign.None) {
            if (align.Length > 0) {
               align += "; ";
               align += _attrib.ImageAlign.ToString();
            } else {
               align = _attrib.ImageAlign.ToString();
            }
         }
         if (align.Length > 0) { 
            return base.ToString() + "; align=(" + align+")";
         }
         return base.ToString();
      }
      #endregion
   }
   #endregion

}
