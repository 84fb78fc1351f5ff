/*
 * Value type for a rectangle at (X, Y) with width, height and a rotation Phi in degrees. It
 * converts implicitly to and from RectangleF, and the angle is dropped or set to zero in the
 * process. A NaN position marks Null, which differs from IsEmpty, where all five fields are zero
 * as in default(RectF). Bounds gives the axis-aligned box of the rectangle turned about its (X, Y)
 * corner, and CompareTo orders by X, then Y, within EPSILON.
 */
using System;
using System.Drawing;
using System.Text;

using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Drawing {
    public struct RectF : IComparable {

        public static RectF Null {
            get { return new RectF(Single.NaN, Single.NaN); }
        }

        public static implicit operator RectangleF(RectF r) {
            return new RectangleF(r.X, r.Y, r.Width, r.Height);
        }

        public static implicit operator RectF(RectangleF r) {
            return new RectF(r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Adds all five fields, Phi included, through the constructor, which does not normalize,
        /// so the result's angle may lie outside [0, 360).
        /// </summary>
        public static RectF operator +(RectF a, RectF b) {
            return new RectF(a.X + b.X, a.Y + b.Y,
                             a.Width + b.Width, a.Height + b.Height,
                             a.Phi + b.Phi);
        }
        public static RectF operator -(RectF a, RectF b) {
            return new RectF(a.X - b.X, a.Y - b.Y,
                             a.Width - b.Width, a.Height - b.Height,
                             a.Phi - b.Phi);
        }

        /// <summary>
        /// Maps any angle into [0, 360) with a floor-based remainder, e.g. -90 gives 270 and 450
        /// gives 90; the Phi setter uses it, the constructors do not.
        /// </summary>
        public static float NormAngle(float phi) {
          if (phi < 0.0 || phi >= 360.0) {
            return (float)(phi - 360.0 * System.Math.Floor(phi / 360.0));
          }
          else {
            return phi;
          }
        }

        /// <summary>
        /// Rotates the point about the origin by phi degrees, counterclockwise when y points up.
        /// </summary>
        private static void RotatePoint(ref double px, ref double py, double phi) {
          double x = px;
          double y = py;
          double phirad = phi * Drareno.Util.Math.DEG2RAD;
          double cosphi = System.Math.Cos(phirad);
          double sinphi = System.Math.Sin(phirad);
          double xnew = x * cosphi - y * sinphi;
          double ynew = x * sinphi + y * cosphi;
          px = xnew;
          py = ynew;
        }

        public RectF(float x, float y)
            : this(x, y, 0.0f, 0.0f, 0.0f) {
        }
        public RectF(float x, float y, float w, float h)
            : this(x, y, w, h, 0.0f) {
        }
        public RectF(float x, float y, float w, float h, float phi) {
            _x = x;
            _y = y;
            _w = w;
            _h = h;
            _phi = phi;
        }
        public RectF(RectangleF r) : this(r, 0.0f) {
        }
        public RectF(RectangleF r, float phi) {
            _x = r.X;
            _y = r.Y;
            _w = r.Width;
            _h = r.Height;
            _phi = phi;
        }
        public float X {
            get { return _x; }
            set { _x = value; }
        }
        public float Y {
            get { return _y; }
            set { _y = value; }
        }
        public float Width {
            get { return _w; }
            set { _w = value; }
        }
        public float Height {
            get { return _h; }
            set { _h = value; }
        }
        public float Phi {
            get { return _phi; }
            set { _phi = RectF.NormAngle(value); }
        }
        /// <summary>
        /// The corner (X, Y) stays fixed while the other three corners, taken relative to it, are
        /// rotated by Phi; the box spans their extremes. Example: width 10, height 5, Phi 90 moves
        /// the corners to (-5, 10), (0, 10) and (-5, 0), giving X-5, Y, width 5, height 10.
        /// </summary>
        public RectangleF Bounds {
            get {
                double x1 = 0;
                double x2 = 0;
                double x3 = _w;
                double x4 = _w;
                double y1 = 0;
                double y2 = _h;
                double y3 = _h;
                double y4 = 0;

                RotatePoint(ref x3, ref y3, _phi);
                RotatePoint(ref x4, ref y4, _phi);

                RotatePoint(ref x2, ref y2, _phi);

                double minx = System.Math.Min(System.Math.Min(x1, x3), System.Math.Min(x4, x2));
                double maxx = System.Math.Max(System.Math.Max(x1, x3), System.Math.Max(x4, x2));
                double miny = System.Math.Min(System.Math.Min(y1, y3), System.Math.Min(y4, y2));
                double maxy = System.Math.Max(System.Math.Max(y1, y3), System.Math.Max(y4, y2));

                return new RectangleF((float)(_x + minx),
                                      (float)(_y + miny),
                                      (float)(maxx - minx),
                                      (float)(maxy - miny));
            }
        }
        public bool IsEmpty {
            get { return _x == 0 && _y == 0 && _w == 0 && _h == 0 && _phi == 0; }
        }
        /// <summary>
        /// Only X and Y are checked, so width and height may hold any value.
        /// </summary>
        public bool IsNull {
            get { return Single.IsNaN(_x) && Single.IsNaN(_y); }
        }

        #region IComparable Member

        /// <summary>
        /// Throws ArgumentException for anything that is not a RectF. A difference in X beyond
        /// EPSILON decides first, then Y; size and angle are ignored. Example: equal X, this Y 1,
        /// other Y 2 gives -1.
        /// </summary>
        public int CompareTo(Object obj) {
            if (!(obj is RectF)) {
                throw new ArgumentException("Invalid Argument Type");
            }
            RectF r = (RectF) obj;

            float dx = X - r.X;
            float dy = Y - r.Y;

            if (Drareno.Util.Math.AbsGreaterEps(dx)) {
                return (dx < 0) ? -1 : (+1);
            }
            else {
                if (Drareno.Util.Math.GreaterEps(-dy)) {
                    return -1;
                }
                else if (Drareno.Util.Math.GreaterEps(dy)) {
                    return 1;
                }
                else {
                    return 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes X, Y, width, height and Phi, separated by "; ".
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append(Strings.Format(_x));
            buf.Append("; ");
            buf.Append(Strings.Format(_y));
            buf.Append("; ");
            buf.Append(Strings.Format(_w));
            buf.Append("; ");
            buf.Append(Strings.Format(_h));
            buf.Append("; ");
            buf.Append(Strings.Format(_phi));
            return buf.ToString();
        }

        private float _x;
        private float _y;
        private float _w;
        private float _h;
        private float _phi;
    }
}
