using System;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Alias;

namespace Drareno.Plotting
{
	/// <summary>
	/// implements an element attribute for plot curves
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class UnitAttrib : Drareno.Drawing.AttribBase, IAliasLeaf
	{
		/// <summary>additional string</summary>
		private NumberRef _numLabel = new NumberRef();
		/// <summary>position of element</summary>
		private float _posX;
		/// <summary>position of element</summary>
		private float _posY;
		/// <summary>decimal places</summary>
		private int _fract;
		/// <summary>unit style</summary>
		private Drareno.Drawing.NumberStyle _style;
		/// <summary>
		/// Shared invariant culture so unit labels always use '.' as the decimal separator,
		/// whatever the user's locale.
		/// </summary>
		private static System.Globalization.CultureInfo INVARIANT = CultureInfo.InvariantCulture;
		/// <summary>Konstruktor for default unit attributes</summary>
		public UnitAttrib()
		{
			// Set(null) applies the defaults: empty label, position 0,0, factor 1, decimal style,
			// one fractional digit.
			this.Set(null);
		}
		/// <summary>Konstruktor</summary>
		/// <summary>label for presentation</summary>
		/// <summary>position</summary>
		/// <summary>position</summary>
		/// <summary>scale factor</summary>
		/// <summary>specifies appearance of label</summary>
		public UnitAttrib(string lab, float x, float y, float fac, Drareno.Drawing.NumberStyle style)
		{
			this.Label = lab;
			this.Factor = fac;
			this._posX = x;
			this._posY = y;
			this._fract = 1;
			this._style = style;
		}
		/// <summary>
		/// return an additional label
		/// </summary>
		public string Label
		{
			get
			{
				return _numLabel.Text;
			}
			set
			{
				// Null is stored as an empty string, so Label never returns null and Label.Length
				// is safe in GetUnitsLabel.
				_numLabel.Text = (value == null) ? "" : TextAttrib.ParseText(value);
			}
		}
		/// <summary>scaling factor</summary>
		public float Factor
		{
			set
			{
				// The factor lives in the shared NumberRef as a double; reading it back narrows to
				// float, so precision beyond float is lost.
				_numLabel.Value = Convert.ToDouble(value);
			}
			get
			{
				return Convert.ToSingle(_numLabel.Value);
			}
		}

		/// <summary>Angezeigter Zahlenstil</summary>
		public Drareno.Drawing.NumberStyle Style
		{
			get { return this._style; }
			set { this._style = value; }
		}
		/// <summary>position</summary>
		public float X
		{
			get
			{
				return _posX;
			}
			set
			{
				_posX = value;
			}
		}
		/// <summary>position</summary>
		public float Y
		{
			get
			{
				return _posY;
			}
			set
			{
				_posY = value;
			}
		}
		/// <summary>number of decimal digits</summary>
		public int FractDigits
		{
			get
			{
				return _fract;
			}
			set
			{
				_fract = value;
			}
		}
		/// <summary>is this attribute empty?</summary>
		public bool IsEmpty
		{
			get
			{
				// Style and FractDigits are not checked, so an attribute differing only in those
				// still counts as empty.
				return AttribBase.IsEmptyString(Label) && AttribBase.IsEmptyString(this._aliasKey) && this._posX == 0 && this._posY == 0 && this.Factor == 1;
			}
		}
		/// <summary>copy assignment</summary>
		/// <summary>attribute to be copied</summary>
		public void Set(UnitAttrib a)
		{
			if (a != null)
			{
				_aliasKey = a._aliasKey;
				Label = a.Label;
				X = a.X;
				Y = a.Y;
				Factor = a.Factor;
				Style = a.Style;
				FractDigits = a.FractDigits;
			}
			else
			{
				this._aliasKey = null;
				Label = "";
				X = 0;
				Y = 0;
				Factor = 1.0f;
				Style = NumberStyle.Decimal;
				FractDigits = 1;
			}
		}

		/// <summary>
		/// create the label to be displayed according to set options
		/// </summary>
		/// <summary>reference to put resulting label to</summary>
		/// <summary>returns true if a label was actually generated</summary>	
		public bool GetUnitsLabel(ref string label)
		{
			// A label is produced only when the factor differs from 1 or label text exists;
			// otherwise the ref argument stays unchanged.
			bool result = !Drareno.Util.Math.EqualsEps(Factor, 1) || Label.Length > 0;
			if (result)
			{
				string sP = "";
				// A negative _fract means a fixed digit count; its absolute value is the precision
				// used for formatting.
				int fract = System.Math.Abs(_fract);
				if (!Drareno.Util.Math.EqualsEps(Factor, 1))
				{
					// The label shows the reciprocal: a factor of 0.001 gives f = 1000.
					double f = 1.0 / Factor;
					switch (_style)
					{
						case NumberStyle.Exponential:
							sP = string.Format(INVARIANT, "{0:E" + fract + "} ", f);
							sP = TrimZeroes(sP);
							break;
						case NumberStyle.FortranExponential:
							sP = string.Format(INVARIANT, "{0:F" + fract + "} ", f);
							sP = TrimZeroes(sP);
							break;
						case NumberStyle.GeneralFloat:
							sP = string.Format(INVARIANT, "{0:G" + fract + "} ", f);
							sP = TrimZeroes(sP);
							break;
						default:
							// NumberStyle.Decimal and any other unlisted style use the
							// mantissa*10**exp form.
							sP = ToFortranStyle();
							break;
					}
				}

				sP += Label;
				label = sP;
			}

			return result;
		}

		/// <summary>
		/// get rid of trailing zeroes
		/// </summary>
		/// <summary>string representation to be shortened</summary>
		private string TrimZeroes(string result)
		{
			if (_fract < 0)
			{ // fix number of being displayed fractional digits
				int dot = result.IndexOf('.');
				if (dot < 0)
				{ // no decimal dot at all?
					result = result + "." + new String('0', -_fract);
				}
				else
				{ // complement zeroes as desired
					// Pads to exactly -_fract digits after the dot, e.g. "2.5" with _fract = -3
					// becomes "2.500".
					int digits = -_fract - (result.Length - dot - 1);
					if (digits > 0)
						result = result + new String('0', digits);
				}
			}
			else
			{ // show only digits behind dot that are actually "interresting"
				int ex = result.IndexOf('E');
				if (ex < 0)
				{
					// Only zeros are trimmed, so "2.000" becomes "2." with its dot kept.
					result = result.TrimEnd(new char[] { '0' });
				}
				else
				{
					// In exponential text only the mantissa is trimmed, so zeros in the exponent
					// survive.
					result = result.Substring(0, ex).TrimEnd(new char[] { '0' }) + result.Substring(ex);
				}
			}

			return result;
		}

		/// <summary>
		/// void mantisse and exponent seperated in fortran style
		/// </summary>
		private string ToFortranStyle()
		{
			StringBuilder result = new StringBuilder();
			// Near-zero factors yield an empty string, avoiding a division by zero below.
			if (Drareno.Util.Math.AbsGreaterDelta(this.Factor))
			{
				if (Factor < 0)
				{
					result.Append('-');
				}
				int fract = System.Math.Abs(_fract);
				double u = 1.0 / System.Math.Abs(Factor);
				// Rounding the log picks the nearest power of ten, e.g. factor 0.002 gives u =
				// 500, e = 3 (log10 2.7 rounds to 3), m = 0.5.
				int e = (int)System.Math.Round(System.Math.Log10(u));
				double m = u / System.Math.Pow(10, e);
				// A mantissa of 1 is dropped, so factor 0.001 prints just "10**3 ".
				if (!Drareno.Util.Math.EqualsEps(m, 1))
				{
					string sM = string.Format(INVARIANT, "{0:F" + fract + "}", m);
					sM = TrimZeroes(sM);
					result.Append(sM);
					if (e != 0)
					{
						result.Append('*');
					}
					else
					{
						result.Append(' ');
					}
				}
				if (e > 0)
				{
					result.Append("10");
					// An exponent of 1 prints plain "10 " instead of "10**1".
					if (e != 1)
					{
						result.Append("**");
						result.Append(e.ToString("0", INVARIANT));
					}
					result.Append(' ');
				}
				else if (e < 0)
				{
					result.Append("10");
					result.Append("**");
					// The sign comes from e itself, giving e.g. "10**-2 ".
					result.Append(e.ToString("0", INVARIANT));
					result.Append(' ');
				}
			}
			return result.ToString();
		}

		/// <summary>draw this unit instance</summary>
		/// <summary>graphics context</summary>
		/// <summary>font to be used</summary>
		/// <summary>brush to be used</summary>
		/// <summary>use a solid background</summary>
		public void Draw(Graphics g, Font font, Brush brush, Brush back)
		{
			string units = "";
			if (GetUnitsLabel(ref units))
			{
				SizeF size = g.MeasureString(units, font);
				float width = size.Width;
				float height = size.Height;
				// The rectangle is sized to the measured text so the background fill covers
				// exactly the label.
				RectangleF rc = new RectangleF(_posX, _posY, width, height);
				if (back != null)
				{
					g.FillRectangle(back, rc);
				}
				g.DrawString(units, font, brush, rc);
			}
		}


		/// <summary>
		/// lift this instance into a string
		/// </summary>
		public override string ToString()
		{
			string result = "";
			if (GetUnitsLabel(ref result))
			{
				return result + "; x=" + Drareno.Util.Strings.Format(_posX) + "; y=" + Drareno.Util.Strings.Format(_posY);
			}
			// When no label is generated, the raw factor and label are shown instead.
			return Strings.Format(Factor) + " " + Label + "; x=" + Drareno.Util.Strings.Format(_posX) + "; y=" + Drareno.Util.Strings.Format(_posY);
		}

		#region IAliasTree Members

		public string AliasId { get { return "[UnitAttrib]"; } }

		private string _aliasKey;
		[ReadOnly(true)]
		public string AliasKey { get { return this._aliasKey; } set { this._aliasKey = value; } }

		public object AliasValue
		{
			get
			{
				return _numLabel;
			}
			set
			{
				// A value that is not a NumberRef is passed on as null to NumberRef.Set.
				this._numLabel.Set(value as NumberRef);
			}
		}

		#endregion
	}
}
