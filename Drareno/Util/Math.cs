/*
 * Static numeric helpers for drawing code: tolerance comparisons, trigonometry in degrees, angle
 * normalization, integer extremes, linear interpolation, distances and the intersection of two
 * lines. EPSILON equals single-precision machine epsilon; DELTA, four times larger, is the looser
 * tolerance used for zero and length tests.
 */
using System;
using System.Drawing;

namespace Drareno.Util {
    public sealed class Math {

        public static readonly float EPSILON = 1.192092896e-07F;
        public static readonly float DELTA = 4 * EPSILON;

        public static readonly double RAD2DEG = 180.0 / System.Math.PI;
        public static readonly double DEG2RAD = System.Math.PI / 180.0;

        /// <summary>
        /// Equal when the difference is at most EPSILON in magnitude.
        /// </summary>
        public static bool EqualsEps(double a, double b) {
            return !AbsGreaterEps(a - b);
        }
        /// <summary>
        /// Negative values always count as less, since no absolute value is taken.
        /// </summary>
        public static bool LessEps(double d) {
            return d <= EPSILON;
        }
        public static bool GreaterEps(double d) {
            return d > EPSILON;
        }
        public static bool AbsGreaterEps(double d) {
            return System.Math.Abs(d) > EPSILON;
        }
        public static bool GreaterDelta(double d) {
            return d > DELTA;
        }
        public static bool AbsGreaterDelta(double d) {
            return System.Math.Abs(d) > DELTA;
        }
        public static float CosF(double deg) {
            return (float)System.Math.Cos(deg * DEG2RAD);
        }
        public static double CosD(double deg) {
            return System.Math.Cos(deg * DEG2RAD);
        }
        public static float SinF(double deg) {
            return (float)System.Math.Sin(deg * DEG2RAD);
        }
        public static double SinD(double deg) {
            return System.Math.Sin(deg * DEG2RAD);
        }
        public static float TanF(double deg) {
            return (float)System.Math.Tan(deg * DEG2RAD);
        }
        public static double TanD(double deg) {
            return System.Math.Tan(deg * DEG2RAD);
        }
        /// <summary>
        /// Converts to degrees and shifts negative results up by 360, so the result lies in [0,
        /// 360); e.g. y -1, x 0 gives 270.
        /// </summary>
        public static double Atan2(double y, double x) {
            double val = System.Math.Atan2(y, x) * Math.RAD2DEG;
            return (val >= 0) ? val : (360 + val);
        }
        /// <summary>
        /// The % keeps the sign of x, so negative remainders are moved up by 360: -30 gives 330 and
        /// 720 gives 0.
        /// </summary>
        public static double NormAngle(double x) {
            double val = x % 360;
            return (val >= 0) ? val : (360 + val);
        }
        /// <summary>
        /// Signed shortest turn from a1 to a2, with magnitude at most 180. Example: 350 to 10 gives
        /// +20, and 10 to 350 gives -20.
        /// </summary>
        public static double DiffAngles(double a1, double a2) {
          double v1 = NormAngle(a1);
          double v2 = NormAngle(a2);
          double sgn = v1 > v2 ? -1.0 : 1.0;
          double diff = System.Math.Abs(v2 - v1);
          return (diff <= 180 ? (sgn * diff) : (-sgn * (360 - diff))); 
        }
        /// <summary>
        /// With no arguments Max returns Int32.MinValue, and Min below returns Int32.MaxValue.
        /// </summary>
        public static int Max(params int[] args) {
            int max = Int32.MinValue;
            foreach (int i in args) {
                max = System.Math.Max(max, i);
            }
            return max;
        }
        public static int Min(params int[] args) {
            int min = Int32.MaxValue;
            foreach (int i in args) {
                min = System.Math.Min(min, i);
            }
            return min;
        }
        /// <summary>
        /// Evaluates the straight line through (x0, y0) and (x1, y1) at x, which may lie outside
        /// them; e.g. x 2 on (0, 0)-(4, 8) gives 4. Equal x0 and x1 divide by zero, giving an
        /// infinite or NaN double.
        /// </summary>
        public static double InterpolateLinear(double x, double x0, double y0, double x1, double y1) {
            return y0 + ((x - x0) * (y1 - y0) / (x1 - x0));
        }

        /// <summary>
        /// Square root of a²+b², the Euclidean length; the PointF overload gives the distance
        /// between two points.
        /// </summary>
        public static double SqrAqBq(double a, double b) {
            return System.Math.Sqrt(a * a + b * b);
        }
        public static double SqrAqBq(PointF a, PointF b) {
            return SqrAqBq(a.X - b.X, a.Y - b.Y);
        }

        //    (p4x - p3x) (p1y - p3y) - (p4y - p3y) (p1x - p3x)
        // an = --------------------------------------------------
        //    (p4y - p3y) (p2x - p1x) - (p4x - p3x) (p2y - p1y)
        //
        //    (p2x - p1x) (p1y - p3y) - (p2y - p1y) (p1x - p3x) 
        // bn = --------------------------------------------------
        //    (p4y - p3y) (p2x - p1x) - (p4x - p3x) (p2y - p1y)
        //
        public static PointF Intersect(PointF p1, PointF p2, PointF p3, PointF p4) {
          // Intersects the infinite lines through p1, p2 and through p3, p4, so the point may lie
          // outside both segments. Either pair closer than DELTA, or a denominator within DELTA of
          // zero, returns a NaN point. Example: (0,0)-(2,2) and (0,2)-(2,0) give deno -8, an and
          // bn 0.5, and the point (1, 1).
          if (SqrAqBq(p1,p2) > DELTA && SqrAqBq(p3, p4) > DELTA) {
            double deno =   (p4.Y-p3.Y) * (p2.X-p1.X) 
                          - (p4.X-p3.X) * (p2.Y-p1.Y);
            if (System.Math.Abs(deno) > DELTA) {
              // straights are not parallel:
              
              double an =   ((p4.X-p3.X) * (p1.Y-p3.Y) 
                            - (p4.Y-p3.Y) * (p1.X-p3.X)) / deno;
              double bn =   ((p2.X-p1.X) * (p1.Y-p3.Y) 
                            - (p2.Y-p1.Y) * (p1.X-p3.X)) / deno;

              double xint =   p1.X + an * (p2.X - p1.X);
              double yint =   p1.Y + an * (p2.Y - p1.Y);

              // The point is recomputed from the second line, and both results must agree within
              // 4*DELTA or an exception is thrown.
              double test =   p3.X + bn * (p4.X - p3.X);
              double check =  p3.Y + bn * (p4.Y - p3.Y);

              if (SqrAqBq(xint-test, yint-check) > 4.0*DELTA) {
                 throw new Exception("Error in calculating the intersection of straights!");
              }
              
              return new PointF((float)xint, (float)yint);
            }
          }
          return new PointF(Single.NaN, Single.NaN);
        }

        private Math() {
        }
    }
}
