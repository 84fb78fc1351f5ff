/*
 * Draws a rectangle shape with an optional border style and corner radius. GetPath(x, y, w, h)
 * builds a rounded outline, a folded outline with a cut top-left corner, or a plain rectangle for
 * any box. The same builders drive the background fill, the foreground clip and the border stroke,
 * so all three share one outline for a given box. ClipBounds widens the drawing area by the pen
 * width only on the sides where a border style strokes outside the box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {

    public class DRect : DRectBase, IBorderRect {

        /// <summary>
        /// Starts with no border style and radius 0, so the plain rectangle path is used until both
        /// a corner style and a radius are set.
        /// </summary>
        private BorderStyle _bstyle = BorderStyle.None;
        private float _rad = 0;

        public DRect() : base() {
        }

        public DRect(float x, float y, float phi) : base(x, y, phi) {
        }

        public DRect(float x, float y, float w, float h) : base(x, y, w, h) {
        }

        public DRect(float x, float y, float w, float h, float phi) : base(x, y, w, h, phi) {
        }

        public DRect(float x, float y, float w, float h, float phi, float rad) : base(x, y, w, h, phi) {
            _rad = rad;
        }

        public DRect(RectF r) : base(r) {
        }

        public DRect(RectF r, float rad) : base(r) {
            _rad = rad;
        }

        /// <summary>
        /// The base constructor copies the geometry; only the radius and border style are copied
        /// here.
        /// </summary>
        public DRect(DRect r) : base(r) {
            _rad = r.BorderRadius;
            _bstyle = r.BorderStyle;
        }


        public BorderStyle BorderStyle {
            get { return _bstyle; }
            set { _bstyle = value; }
        }

        public float BorderRadius {
            get { return _rad; }
            // A negative radius is stored as 0; the radius-taking constructors assign _rad
            // directly and do not pass through this clamp.
            set { _rad = Math.Max(value, 0); }
        }

        /// <summary>
        /// Widening follows the sides each style strokes, in the shape's local box starting at 0,0.
        /// With pen width 2 and a 100x50 box, Rounded or Folded gives (-2,-2,104,54), HorizLines
        /// gives (0,-2,100,54), VertLines gives (-2,0,104,50). Any other style keeps (0,0,100,50).
        /// </summary>
        protected override RectangleF ClipBounds {
            get {
                float penWidth = PenWidth;
                float pwx2 = penWidth + penWidth;
                float x = 0, y = 0, w = _w, h = _h;
                switch (_bstyle) {
                    case BorderStyle.Rounded:
                    case BorderStyle.Folded:
                        x = -penWidth;
                        y = -penWidth;
                        w = _w + pwx2;
                        h = _h + pwx2;
                        break;
                    case BorderStyle.HorizLines:
                        y = -penWidth;
                        h = _h + pwx2;
                        break;
                    case BorderStyle.VertLines:
                        x = -penWidth;
                        w = _w + pwx2;
                        break;
                }
                return new RectangleF(x, y, w, h);
            }
        }

        /// <summary>
        /// Rounded geometry needs both the Rounded style and a radius that Util.Math.GreaterEps
        /// accepts; otherwise callers fall back to the plain or line-based branches.
        /// </summary>
        private bool RoundedCorners {
            get { return _bstyle == BorderStyle.Rounded && Util.Math.GreaterEps(_rad); }
        }

        private bool FoldedCorners {
            get { return _bstyle == BorderStyle.Folded && Util.Math.GreaterEps(_rad); }
        }


        /// <summary>
        /// The radius is scaled together with the size so the corners keep their proportion to the
        /// box.
        /// </summary>
        public override void Scale(float factor) {
            base.Scale(factor);
            _rad *= factor;
        }


        protected override GraphicsPath GetPath() {
            return GetPath(0, 0, _w, _h);
        }

        /// <summary>
        /// Each call returns a new GraphicsPath that the caller owns and must dispose, as every
        /// caller here does.
        /// </summary>
        protected GraphicsPath GetPath(float x, float y, float w, float h) {
            if (RoundedCorners) {
                return GetRoundedPath(x, y, w, h);
            } else if (FoldedCorners) {
                return GetFoldedPath(x, y, w, h);
            } else {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(new RectangleF(x, y, w, h));
                return path;
            }
        }

        protected GraphicsPath GetRoundedPath(float x, float y, float w, float h) {
            // The radius is capped at half the shorter side, so opposite arcs can meet but not
            // overlap. For _rad=30 and a 100x40 box the radius is min(30, 50, 20)=20 and the arc
            // square d is 40. The 0.01 floor keeps the arcs from having zero size.
            float radius = Math.Min(_rad, Math.Min(w / 2, h / 2));
            radius = Math.Max(radius, 0.01f);
            float d = radius + radius;
            float xpd = w - radius;
            float xpd2 = w - d;
            float ypd = h - radius;
            float ypd2 = h - d;
            // Traced clockwise from the end of the top-left arc: top edge, top-right arc from 270
            // degrees, right edge, bottom-right arc from 0, bottom edge, bottom-left arc from 90,
            // left edge, top-left arc from 180. Each arc sweeps 90 degrees and joins the
            // neighbouring lines.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(x + radius, y, x + xpd, y);
            path.AddArc(x + xpd2, y, d, d, 270, 90);
            path.AddLine(x + w, y + radius, x + w, y + ypd);
            path.AddArc(x + xpd2, y + ypd2, d, d, 0, 90);
            path.AddLine(x + xpd, y + h, x + radius, y + h);
            path.AddArc(x, y + ypd2, d, d, 90, 90);
            path.AddLine(x, y + ypd, x, y + radius);
            path.AddArc(x, y, d, d, 180, 90);
            return path;
        }

        protected GraphicsPath GetFoldedPath(float x, float y, float w, float h) {
            float radius = Math.Min(_rad, Math.Min(w / 2, h / 2));
            radius = Math.Max(radius, 0.01f);
            GraphicsPath path = new GraphicsPath();
            // Five points make the outline: three square corners and a diagonal cut from
            // (x+radius, y) to (x, y+radius) in place of the top-left corner.
            path.AddPolygon(new PointF[] {
                new PointF(x + radius, y),
                new PointF(x + w, y),
                new PointF(x + w, y + h),
                new PointF(x, y + h),
                new PointF(x, y + radius)
            });
            return path;
        }


        /// <summary>
        /// The shadow comes first so the fill covers it. The fill is skipped when GetFillBrush
        /// returns null; a DrawContext whose DrawBackground flag is false passes noBackground to
        /// it. Transform(g) is applied only around the fill, and the matrix it returns is assigned
        /// back afterwards. The path is disposed here.
        /// </summary>
        public virtual void DrawBackground(Graphics g, object dc, float x, float y, float w, float h) {
            DrawContext C = dc as DrawContext;
            bool noBackground = (C != null && !C.GetBool("DrawBackground"));
            GraphicsPath path = GetPath(x, y, w, h);
            if (path != null) {
                DrawShadow(g, dc, path);
                Brush fb = GetFillBrush(Util.Math.GreaterEps(_offset), noBackground);
                if (fb != null) {
                    Matrix mat = Transform(g);
                    g.FillPath(fb, path);
                    g.Transform = mat;
                }
                path.Dispose();
            }
        }


        protected SizeF ClipForeground(Graphics g) {
            return ClipForeground(g, 0, 0, _w, _h);
        }

        /// <summary>
        /// The clip is only narrowed and never restored here, so callers must save g.Clip
        /// beforehand, as Frame.Draw does. For a plain rectangle with zero or negative width or
        /// height, the clip is left unchanged. The returned size is just w and h.
        /// </summary>
        protected SizeF ClipForeground(Graphics g, float x, float y, float w, float h) {
            Region clip = g.Clip.Clone();
            if (RoundedCorners) {
                GraphicsPath path = GetRoundedPath(x, y, w, h);
                clip.Intersect(path);
                g.Clip = clip;
                path.Dispose();
            } else if (FoldedCorners) {
                GraphicsPath path = GetFoldedPath(x, y, w, h);
                clip.Intersect(path);
                g.Clip = clip;
                path.Dispose();
            } else if (w > 0 && h > 0) {
                g.IntersectClip(new RectangleF(x, y, w, h));
            }
            return new SizeF(w, h);
        }

        /// <summary>
        /// The border is stroked in the shape's transformed space, and the caller's matrix is put
        /// back afterwards.
        /// </summary>
        protected override void DrawBorder(Graphics g, object dc) {
            if (_pen != null) {
                Matrix mat = Transform(g);
                DrawBorder(g, dc, 0, 0, _w, _h);
                g.Transform = mat;
            }
        }

        /// <summary>
        /// If stroking with _pen throws, the error is logged with the shape and pen name, and the
        /// stroke is retried once with a zero-width clone. The clone is disposed and _pen is not
        /// changed. An exception from the retry is not caught.
        /// </summary>
        protected void DrawBorder(Graphics g, object context, float x, float y, float w, float h) {
            if (_pen != null) {
                try {
                    DrawBorder(g, _pen, context, x, y, w, h);
                } catch (Exception ex) {
                    Services.Logger.LogError(this, "DrawBorder", "Shape=" + ToString() + ", Pen=" + PenContainer.Instance.ToName(_pen), ex);
                    Pen P = (Pen)_pen.Clone();
                    P.Width = 0;
                    DrawBorder(g, P, context, x, y, w, h);
                    P.Dispose();
                }
            }
        }

        /// <summary>
        /// Folded draws the cut outline plus two lines from (x+radius, y) down to (x+radius,
        /// y+radius) and across to (x, y+radius), which outline the fold. Any style other than
        /// None, HorizLines, VertLines or a corner style with a radius strokes all four sides as
        /// separate lines. This includes Rounded or Folded with no usable radius.
        /// </summary>
        private void DrawBorder(Graphics g, Pen p, object context, float x, float y, float w, float h) {
            if (RoundedCorners) {
                GraphicsPath path = GetRoundedPath(x, y, w, h);
                g.DrawPath(p, path);
                path.Dispose();
            } else if (FoldedCorners) {
                GraphicsPath path = GetFoldedPath(x, y, w, h);
                g.DrawPath(p, path);
                path.Dispose();
                float radius = Math.Min(_rad, Math.Min(w / 2, h / 2));
                radius = Math.Max(radius, 0.01f);
                g.DrawLine(p, x + radius, y, x + radius, y + radius);
                g.DrawLine(p, x + radius, y + radius, x, y + radius);
            } else if (_bstyle == BorderStyle.HorizLines) {
                g.DrawLine(p, x, y, x + w, y);
                g.DrawLine(p, x, y + h, x + w, y + h);
            } else if (_bstyle == BorderStyle.VertLines) {
                g.DrawLine(p, x, y, x, y + h);
                g.DrawLine(p, x + w, y, x + w, y + h);
            } else if (_bstyle != BorderStyle.None) {
                g.DrawLine(p, x, y, x + w, y);
                g.DrawLine(p, x, y + h, x + w, y + h);
                g.DrawLine(p, x, y, x, y + h);
                g.DrawLine(p, x + w, y, x + w, y + h);
            }
        }


        /// <summary>
        /// The border and radius are appended only when they differ from their defaults, which
        /// keeps plain rectangles' strings short.
        /// </summary>
        public override string ToString() {
            return base.ToString() +
                (_bstyle != BorderStyle.None ? "; bord=" + _bstyle : "") +
                (_rad != 0 ? "; rad=" + Util.Strings.Format(_rad) : "");
        }
    }
}
