/*
 * Snaps values to steps of a decade series such as 1-2-5, rounding down, up or to the nearest step
 * as ControlMode selects, and tests whether a value lies on a raster. Each OnGrid method passes
 * its series to ToGrid; every series starts at 1 and ends at 10. ToGrid works on the magnitude and
 * puts the sign back at the end.
 */
using System;


namespace Drareno.Util
{
    public class Grid
    {
        /// <summary>
        /// LessThan picks the largest step at or below the value, GreaterThan the smallest step at
        /// or above it, and Nearest the closer of those two.
        /// </summary>
        public enum ControlMode {LessThan, Nearest, GreaterThan};

        private Grid() {}

        public static bool OnRaster(float raster, float m)
        {
            // Example: raster 2.5 and m 7.5 give fraction 3 and dif 0, so the result is true.
            double fraction = m / raster;
            double dif = fraction - System.Math.Round(fraction);
            return !Math.AbsGreaterDelta(dif);
        }

        public static double OnGrid125(double val, ControlMode ctrl)
        {
            double[] values = new double[] {1, 2, 5, 10};
            return ToGrid(val, values, ctrl);
        }

        public static double OnGrid1255(double val, ControlMode ctrl)
        {
            double[] values = new double[] {1, 2.5, 5, 10};
            return ToGrid(val, values, ctrl);
        }

        public static double OnGrid12255(double val, ControlMode ctrl)
        {
            double[] values = new double[] {1, 2, 2.5, 5, 10};
            return ToGrid(val, values, ctrl);
        }

        public static double OnGrid369(double val, Grid.ControlMode ctrl)
        {
            double[] values = new double[] {1, 1.5, 3, 4.5, 6, 9, 10};
            return ToGrid(val, values, ctrl);
        }

        private static double ToGrid(double inval, double[] values, ControlMode ctrl)
        {
            double val = System.Math.Abs(inval);
            // wir suchen den nächsten Wert aus der values-Liste, welcher bezüglich
            // des Modus am besten passt
            double l = System.Math.Log10((val > Double.Epsilon) ? val : Double.Epsilon);

            // numerischer Exponent; wir brauchen robuste Rundung für l<0 ohne Warnung bei == compare
            int lInt = (int)(l);
            // ex is the decade exponent rounded down: 37 gives l 1.57 and ex 1, while 0.037 gives
            // l -1.43, lInt -1 and ex -2. A zero value was clamped to Double.Epsilon above so that
            // Log10 never gets zero.
            double ex = (l < 0.0) ? lInt - 1 : lInt;
            double ret = 0;
            // From here on, l holds the magnitude being compared.
            l = val;
            switch (ctrl)
            {
                case ControlMode.GreaterThan:
                    for (int i=0; i<values.Length; i++)
                    {
                        // Each candidate is the step times 10^ex; for example, step 5 at ex 1
                        // gives 50.
                        ret = System.Math.Pow(10, ex + System.Math.Log10(values[i]));
                        if (ret >= l)
                            break;
                    }
                    break;
                case ControlMode.LessThan:
                    for (int i=values.Length-1; i>=0; i--)
                    {
                        ret = System.Math.Pow(10, ex + System.Math.Log10(values[i]));
                        if (ret <= l)
                            break;
                    }
                    break;
                case ControlMode.Nearest:
                    int j;
                    for (j=0; j<values.Length; j++)
                    {
                        ret = System.Math.Pow(10, ex + System.Math.Log10(values[j]));
                        if (ret >= l)
                            break;
                    }
                    double ret2 = 0.0;
                    for (j=values.Length-1; j>=0; j--)
                    {
                        ret2 = System.Math.Pow(10, ex + System.Math.Log10(values[j]));
                        if (ret2 <= l)
                            break;
                    }
                    // Example OnGrid125(37, Nearest): the upward search ends at 50 and the
                    // downward one at 20; 17 is not below 13, so 50 is returned, and ties also go
                    // to the upper step.
                    if (System.Math.Abs(ret2-l) < System.Math.Abs(ret-l))
                        ret = ret2;
                    break;
            }
            
            // For example, -37 gives -50 by the same search on 37.
            return (inval >= 0.0) ? ret : -ret;
        }
    }
}
