/*
 * Models a straight line segment as a start point, an angle Phi in degrees and a non-negative
 * length, and draws it with GDI+. Set turns two points into that form. EndPoint is rebuilt from it
 * with a cosine for x and a subtracted sine for y, so a positive Phi points up on a y-down canvas.
 * The shadow is drawn by translating to the offset start, rotating by -Phi and stroking a
 * horizontal segment from 0 to the length in a recoloured pen clone. The border uses the shape's
 * Transform(g) with the same segment, and both paths retry with a zero-width pen after logging a
 * failed draw.
 */
using System;
using System.Drawing;
using Drareno.Services;
using Drareno.Util;
using Drareno.Xml;
using Math = Drareno.Util.Math;


namespace Drareno.Drawing
{
    [XmlFormatter(typeof(Xml.LineFormatter))]
    ////////////////////
    // Class: DLine
    ////////////////////
    public class DLine : DShape
    {
        public DLine()
        {
        }

        public DLine(IPoint p1, IPoint p2)
        {
            Set(p1, p2);
        }
        
        public DLine(float x, float y, float phi, float len) : 
                    base(x, y, phi)
        {
            Length = len;
        }

        public DLine(DLine line) : base(line)
        {
            Length = line.Length;
        }
            
        private float _len;
        public float Length
        {
            get { return _len; }
            // Negative lengths are stored as 0, so a line never points backwards along Phi.
            set { _len = System.Math.Max(value, 0); }
        }

        public IPoint StartPoint { get { return new DPoint(_x, _y); } }
        /// <summary>
        /// Width and Height hold the end point's coordinates, not extents: for start (10, 20), Phi
        /// 90 and length 5 the end is (10, 15).
        /// </summary>
        public IPoint EndPoint { get { return new DPoint(Width, Height); } }
        public float Width { get { return _x + _len * Math.CosF(Phi); } }
        public float Height { get { return _y - _len * Math.SinF(Phi); } }

        public void Set(IPoint start, IPoint end)
        {
            Set(start.X, start.Y, end.X, end.Y);
        }

        public void Set(float x0, float y0, float x1, float y1)
        {
            _x = x0; _y = y0;
            float dx = x1 - _x;
            float dy = y1 - _y;
            Length = (float)(System.Math.Sqrt(dx * dx + dy * dy));
            // A length the AbsGreaterDelta test treats as negligible counts as a point, and Phi is
            // set to 0.
            if (Math.AbsGreaterDelta(Length))
            {
                // The near-vertical case is handled apart: dy < 0, which is upward on screen,
                // gives 90, otherwise -90.
                if (!Math.AbsGreaterDelta(dx))
                {
                    Phi = dy < 0 ? (float)(90.0) : (float)(-90.0);
                    return;
                }
                // Phi is the negated screen angle, so it grows counterclockwise on a y-down
                // canvas. Example: dx 3, dy -4 give Atan2 -0.927 and 2π minus that is 7.21 rad, so
                // Phi is set to about 413.13 degrees, one turn above 53.13; cos 0.6 and sin 0.8 of
                // that angle give back dx 3 and dy -4.
                float phi = (float)(dx < 0 ? -System.Math.Atan2(dy, dx) :
                                    2 * System.Math.PI - System.Math.Atan2(dy, dx));
                Phi = (float)(Math.RAD2DEG * phi);
                return;
            }
            Phi = 0;
        }

        // clipping boundary incl. the pen
        protected override RectangleF ClipBounds
        {
            get
            {
                // The rectangle lies in the line's rotated frame: from the start along the length,
                // with a full pen width above and below the axis.
                float d = PenWidth;
                float d2 = d + d;
                return new RectangleF(0, -d, _len, d2);
            }
        }

        public override void Scale(float factor)
        {
            base.Scale(factor);
            // The base scales the inherited state, and the length is scaled here by the same
            // factor.
            Length *= factor;
        }

        public override void GridAlign(float gridSize, bool alignPos, bool alignSize)
        {
            base.GridAlign(gridSize, alignPos, alignSize);
            if (alignSize)
            {
                // Only the length is snapped when sizes align; the angle keeps its value.
                AlignToGrid(ref _len, gridSize);
            }
        }

        protected override void DrawBackground(Graphics g, object dc)
        {
            // A shadow is drawn only when there is a pen, an offset that passes GreaterEps and a
            // SolidBrush named ShadowBrush in a DrawContext; otherwise nothing is drawn.
            if ((_pen != null) && Math.GreaterEps(_offset))
            {
                DrawContext ctx = dc as DrawContext;
                if (ctx != null)
                {
                    SolidBrush br = ctx.GetBrush("ShadowBrush") as SolidBrush;
                    if (br != null)
                    {
                        // The clone takes the shadow colour so the shape's own pen keeps its
                        // colour; the clone is disposed at the end.
                        Pen p = (Pen)(_pen.Clone());
                        p.Color = br.Color;
                        // The saved transform is put back after drawing, so later drawing is not
                        // left shifted and rotated.
                        System.Drawing.Drawing2D.Matrix matrix = g.Transform;
                        g.TranslateTransform(_x + _offset, _y + _offset);	// shadow
                        g.RotateTransform(-Phi);
                        try
                        {
                            g.DrawLine(p, 0, 0, _len, 0);
                        }
                        catch (Exception e)
                        {
                            Logger.LogError(this, "DrawBackground",
                                           "Shape=" + ToString() +
                                           ", Pen=" + PenContainer.Instance.ToName(p), e);
                            // After logging, the stroke is retried with width 0, which GDI+ draws
                            // as a one-pixel line.
                            p.Width = 0;
                            g.DrawLine(p, 0, 0, _len, 0);
                        }
                        g.Transform = matrix;
                        p.Dispose();
                    }
                }
            }
        }

        protected override void DrawBorder(Graphics g, object dc)
        {
            if (_pen != null)
            {
                System.Drawing.Drawing2D.Matrix matrix = Transform(g);
                try
                {
                    g.DrawLine(_pen, 0, 0, _len, 0);
                }
                catch (Exception e)
                {
                    Logger.LogError(this, "DrawBorder",
                                   "Shape=" + ToString() +
                                   ", Pen=" + PenContainer.Instance.ToName(_pen), e);
                    // The retry uses a zero-width clone, so the shape's pen is not changed.
                    Pen p = (Pen)(_pen.Clone());
                    p.Width = 0;
                    g.DrawLine(p, 0, 0, _len, 0);
                    p.Dispose();
                }
                g.Transform = matrix;
            }
        }

        // for debug purpose only
        public override string ToString()
        {
            return base.ToString() +
                   Strings.FormatXY(X, Y) + Strings.FormatPhi(Phi) +
                   "; len=" + Strings.Format(_len);
        }
    }
}
