/*
 * Pairs a NumberStyle with a fraction-digit count in which a negative value asks for trailing
 * zeros and -99 means no count was given. ParseFormat reads a style name followed by a signed
 * count, such as "Fixpoint+2" or "sci-3". ToString writes that same shape, putting "+" before
 * nonnegative counts so the split point can be found again.
 */
using System;

using Drareno.Services;

namespace Drareno.Drawing {

    public class NumberFormat : INumberFormat {

        /// <summary>
        /// Marker for an unset count; NumberAttrib.Format prints it as 3 digits with zeros trimmed.
        /// </summary>
        public static int UnusedFractDigits {
            get { return -99; }
        }

        public static NumberFormat ParseFormat(String str) {
            NumberFormat f = new NumberFormat();

            // A sign splits the string only when at least one character precedes it; otherwise the
            // whole string is the style and the count stays -99. The count also stays -99 when it
            // fails to parse, which is only logged.
            int idx = str.IndexOfAny(new Char[] { '+', '-' });
            String styp;
            if (idx > 0) {
                styp = str.Substring(0, idx);
                String sprec = str.Substring(idx);
                try {
                    f.FractDigits = Int32.Parse(sprec, NumberAttrib.INVARIANT);
                }
                catch (Exception exc) {
                    Logger.LogError(null, "NumberFormat.ParseFormat",
                                    "Parsing of int(" + sprec + ") failed", exc);
                }
            }
            else {
                styp = str;
            }
            f.NumberStyle = ParseStyle(styp);

            return f;
        }

        /// <summary>
        /// Enum names in any case are tried first; failing that, prefixes are accepted, at least
        /// two letters for fixpoint and fortran, so "fi" and "fo" work but "f" gives None. Anything
        /// unmatched, including empty text, yields None.
        /// </summary>
        public static NumberStyle ParseStyle(String str) {
            NumberStyle s = NumberStyle.None;
            try {
                s = (NumberStyle)Enum.Parse(typeof(NumberStyle), str, true);
            }
            catch (Exception) {
                str = str.ToLower();
                if (Match(str, "fixpoint", 2)) {
                    s = NumberStyle.Fixpoint;
                }
                else if (Match(str, "fortran", 2)) {
                    s = NumberStyle.Fortran;
                }
                else if (Match(str, "general", 1)) {
                    s = NumberStyle.General;
                }
                else if (Match(str, "scientific", 1)) {
                    s = NumberStyle.Scientific;
                }
                else if (Match(str, "angle", 1)) {
                    s = NumberStyle.Angle;
                }
            }
            return s;
        }

        /// <summary>
        /// True when text is a prefix of pattern that is at least min characters long, e.g. "sci"
        /// against "scientific" with min 1.
        /// </summary>
        private static bool Match(String text, String pattern, int min) {
            return pattern.StartsWith(text) &&
                   text.Length >= min &&
                   text.Substring(0, min) == pattern.Substring(0, min);
        }

        public NumberFormat() {
            Set(null);
        }
        public NumberFormat(NumberStyle style, int prec) {
            Set(style, prec);
        }
        public NumberFormat(NumberFormat format) {
            Set(format);
        }
        public NumberStyle NumberStyle {
            get { return _style; }
            set { _style = value; }
        }
        public int FractDigits {
            get { return _prec; }
            set { _prec = value; }
        }
        public bool TrailingZeroes {
          get { return (_prec < 0);}
        }
        /// <summary>
        /// Null resets to style None and UnusedFractDigits, which is also what the parameterless
        /// constructor produces.
        /// </summary>
        public void Set(NumberFormat format) {
            if (format != null) {
                _style = format._style;
                _prec = format._prec;
            }
            else {
                _style = NumberStyle.None;
                _prec = NumberFormat.UnusedFractDigits;
            }
        }
        public void Set(NumberStyle style, int prec) {
            NumberStyle = style;
            FractDigits = prec;
        }
        public override String ToString() {
            return (_style + ((_prec >= 0) ? "+" : "") + _prec);
        }

        private NumberStyle _style;
        private int _prec;
    }
}
