/*
 * Holds a number plus suffix text as a drawable text attribute and renders the number in one of
 * several styles. The value and the suffix sit in a NumberRef that AliasValue hands out directly,
 * while style and digit count sit in this attribute's own NumberFormat copy. When drawing,
 * FormatText picks style and digits, and Format turns the value into fixed, scientific, general,
 * power-of-ten or degrees-minutes-seconds text. TrimZeroes then pads or strips trailing zeros
 * according to the sign of the digit count.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using Drareno.Util;

namespace Drareno.Drawing {
    public class NumberAttrib : TextAttrib, INumberAlignable {

        /// <summary>
        /// Every number is written and parsed with the invariant culture, so the decimal separator
        /// is always '.', which TrimZeroes and the seconds parse in FormatAngle rely on.
        /// </summary>
        internal static CultureInfo INVARIANT = CultureInfo.InvariantCulture;
        private NumberRef _number = new NumberRef();
        private NumberFormat _format;

        public NumberAttrib() : this(0.0) {
        }
        public NumberAttrib(double v)
          : this(v, null) {
        }
        public NumberAttrib(double v, Font f)
          : this(v, f, Color.Black) {
        }
        public NumberAttrib(double v, Font f, Color c)
          : this(v, f, c, Align.None) {
        }
        public NumberAttrib(double v, Font f, Color c, Align a)
          : this(v, f, c, a, TextStyle.None) {
        }
        public NumberAttrib(double v, Font f, Color c, Align a, TextStyle s)
          : this(v, f, c, a, s, null) {
        }
        /// <summary>
        /// All shorter constructors end here; a null n yields style None and UnusedFractDigits, so
        /// the style is taken from the draw context when drawing.
        /// </summary>
        public NumberAttrib(double v, Font f, Color c, Align a, TextStyle s, NumberFormat n)
          : base("", f, c, a, s) {
            _number = new NumberRef(v);
            // Copies n rather than keeping it, so later changes to the caller's format do not
            // reach this attribute.
            _format = new NumberFormat(n);
        }
        public NumberAttrib(NumberAttrib attrib)
          : base(attrib) {
            // Only the value is copied, into this instance's own NumberRef, so the copy does not
            // share the original's NumberRef.
            Value = attrib.Value;
            _format = new NumberFormat(attrib.NumberFormat);
        }
        /// <summary>
        /// Text is only the suffix written after the formatted number; non-null values go through
        /// TextAttrib.ParseText and null is stored as empty.
        /// </summary>
        public override String Text {
            get { return _number.Text; }
            set { _number.Text = (value != null) ? TextAttrib.ParseText(value) : ""; }
        }
        protected override void SetDecodedText(String t) {
            _number.Text = t ?? "";
        }
        public double Value {
            get { return _number.Value; }
            set { _number.Value = value; }
        }
        public NumberStyle NumberStyle {
            get { return _format.NumberStyle; }
            set { _format.NumberStyle = value; }
        }
        public int FractDigits {
            get { return _format.FractDigits; }
            set { _format.FractDigits = value; }
        }
        /// <summary>
        /// The setter copies the fields into the existing object instead of keeping the passed
        /// reference; null resets it to None and UnusedFractDigits.
        /// </summary>
        internal NumberFormat NumberFormat {
            get { return _format; }
            set { _format.Set(value); }
        }
        /// <summary>
        /// Returns the live NumberRef, so whoever holds it reads and changes this attribute's value
        /// and suffix directly; the setter copies from a NumberRef into the existing one.
        /// </summary>
        public override Object AliasValue {
            get { return _number; }
            set { _number.Set(value as NumberRef); }
        }
        /// <summary>
        /// With no text color set and a context that is an IColorTable, the brush color is looked
        /// up from the number's value; otherwise the base brush is used.
        /// </summary>
        protected override Brush GetTextBrush(Object context) {
            IColorTable ct = context as IColorTable;
            if (ColorContainer.IsEmpty(TextColor) && ct != null)
                return new SolidBrush(ct.GetColor(_number.Value));
            else
                return base.GetTextBrush(context);
        }

        /// <summary>
        /// Style and digits are taken as a pair: if this style is None, both come from the context,
        /// or from this attribute again when the context is not INumberAlignable, and None then
        /// falls to the fixpoint branch. An own style keeps its own digits, even -99. Example: own
        /// None/-99, context Scientific with 2 digits, value 1234.5 gives "1.23E+003", then the
        /// suffix is appended.
        /// </summary>
        protected override String FormatText(DrawContext dc) {
            INumberAlignable align = dc as INumberAlignable;
            if (align == null) {
                align = this;
            }
            int fractDigits = FractDigits;
            NumberStyle style = NumberStyle;
            if (style == NumberStyle.None) {
                style = align.NumberStyle;
                fractDigits = align.FractDigits;
            }
            String str = Format(style, fractDigits);
            if (Text != null && Text.Length > 0) {
                str += Text;
            }
            return str;
        }

        public void Set(NumberAttrib attr) {
            base.Set(attr);
            Value = attr.Value;
            NumberStyle = attr.NumberStyle;
            FractDigits = attr.FractDigits;
        }

        /// <summary>
        /// A negative digit count asks for trailing zeros, and its magnitude is the count;
        /// UnusedFractDigits becomes 3 first, so its zeros are stripped. Example: -2 gives 2 padded
        /// digits, 2 gives 2 digits with zeros trimmed.
        /// </summary>
        private string Format(NumberStyle style, int digits) {
            if (digits == NumberFormat.UnusedFractDigits) {
                digits = 3;
            }
            bool tz = digits < 0;
            digits = System.Math.Abs(digits);
            String str = "";

            switch (style) {
                case NumberStyle.Fortran:
                    str = FormatFortran(digits, tz);
                    break;
                case NumberStyle.Angle:
                    str = FormatAngle(digits, tz);
                    break;
                case NumberStyle.Fixpoint:
                default:
                    str = _number.Value.ToString("F" + digits, INVARIANT);
                    str = TrimZeroes(str, digits, tz);
                    break;
                case NumberStyle.Scientific:
                    str = _number.Value.ToString("E" + digits, INVARIANT);
                    str = TrimZeroes(str, digits, tz);
                    break;
                case NumberStyle.General:
                    str = _number.Value.ToString("G" + digits, INVARIANT);
                    str = TrimZeroes(str, digits, tz);
                    break;
            }
            return str;
        }

        /// <summary>
        /// With tz the fraction is padded to digits places, adding a point if there is none, e.g.
        /// "2" with 3 becomes "2.000". Without tz, zeros are trimmed only when a point exists, so
        /// "100" stays whole, and before an 'E' only the mantissa is trimmed: "1.50E+003" becomes
        /// "1.5E+003".
        /// </summary>
        private string TrimZeroes(string result, int digits, bool tz) {
            if (tz) {
                if (digits > 0) {
                    int idx = result.IndexOf('.');
                    if (idx < 0) {
                        result = result + "." + new String('0', digits);
                    }
                    else {
                        int num = digits - (result.Length - idx - 1);
                        if (num > 0) {
                            result += new String('0', num);
                        }
                    }
                }
            }
            else if (result.IndexOf('.') >= 0) {
                int idx = result.IndexOf('E');
                if (idx < 0) {
                    result = result.TrimEnd('0');
                }
                else {
                    result = result.Substring(0, idx).TrimEnd('0') + result.Substring(idx);
                }
            }
            // A point left bare by trimming is dropped, so "2.000" ends as "2".
            if (result.EndsWith(".")) {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Writes the value as mantissa*10**exponent; magnitudes at or below DELTA print as "0".
        /// The exponent is log10 rounded to nearest, so the mantissa lies roughly between 0.32 and
        /// 3.2. Examples with 3 digits: 2500 gives "2.5*10**3", 1000 gives "10**3", 10 gives "10",
        /// 0.01 gives "10**-2", 0.5 gives "0.5".
        /// </summary>
        private String FormatFortran(int digits, bool tz) {
            StringBuilder sb = new StringBuilder();
            if (Drareno.Util.Math.AbsGreaterDelta(_number.Value)) {
                if (_number.Value < 0.0) {
                    sb.Append('-');
                }

                double av = System.Math.Abs(_number.Value);
                int exp = (int)System.Math.Round(System.Math.Log10(av));
                double mant = av / System.Math.Pow(10.0, exp);

                // A mantissa within EPSILON of 1 is left out, so an exact power of ten prints as
                // the power alone.
                if (Drareno.Util.Math.AbsGreaterEps(mant - 1.0)) {
                    String mtxt = mant.ToString("F" + digits, INVARIANT);
                    mtxt = TrimZeroes(mtxt, digits, tz);

                    sb.Append(mtxt);
                    if (exp != 0) {
                        sb.Append('*');
                    }
                }
                else if (exp == 0) {
                    // A "1" is written here only when no power of ten follows.
                    sb.Append("1");
                }
                if (exp > 0) {
                    sb.Append("10");
                    if (exp != 1) {
                        sb.Append("**");
                        sb.Append(exp.ToString("0", INVARIANT));
                    }
                }
                else if (exp < 0) {
                    // Negative exponents always get "**", even -1, unlike exponent 1 above.
                    sb.Append("10");
                    sb.Append("**");
                    sb.Append(exp.ToString("0", INVARIANT));
                }
            }
            else {
                sb.Append("0");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the magnitude of the value, normalized into [0, 360), as degrees, two-digit
        /// minutes and seconds with digits decimals, then puts "-" in front for negative values.
        /// </summary>
        private String FormatAngle(int digits, bool tz) {
            double av = Drareno.Util.Math.NormAngle(System.Math.Abs(_number.Value));

            int deg = (int)av;
            double tmp = av - deg;

            double dmin = tmp * 60.0;
            int min = (int)dmin;
            double tmp2 = (dmin - min) * 60.0;

            // Seconds are rounded to the output precision and parsed back, so the carry checks see
            // the printed value. Example: 10.9999999 with 0 digits gives seconds "60", which
            // carries into minutes 60 and then to 11°00'00".
            String text = tmp2.ToString("F" + digits, INVARIANT);
            double sec = Double.Parse(text, INVARIANT);

            if (sec >= 60.0) {
                text = 0.ToString("F" + digits, INVARIANT);
                sec = 0.0;
                min++;
            }

            text = TrimZeroes(text, digits, tz);
            if (min >= 60) {
                min = 0;
                deg++;
            }
            deg = deg % 360;

            StringBuilder sb = new StringBuilder();
            if (_number.Value < 0.0) {
                sb.Append("-");
            }
            sb.Append(deg);
            sb.Append('°');
            if (min < 10) {
                sb.Append('0');
            }
            sb.Append(min);
            sb.Append('\'');
            // Seconds below 10 get a leading zero, e.g. "5.25" is written as "05.25".
            if (sec < 10.0) {
                sb.Append('0');
            }
            sb.Append(text);
            sb.Append('"');

            return sb.ToString();
        }
    }
}
