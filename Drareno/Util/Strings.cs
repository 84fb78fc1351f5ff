/*
 * Gathers invariant-culture number formatting and parsing helpers; the private constructor
 * prevents instances.
 */
using System;
using System.Globalization;

namespace Drareno.Util
{
	/// <summary>
	/// directory of numeric Conversion routines and other structures
	/// </summary>
	public sealed class Strings
	{
		public static string Format(double phi)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:F2}", phi);
		}
		public static string Format(double phi, int digits)
		{
			// A digits value of 3 builds "{0:F3}", so 2.5 gives "2.500".
			return string.Format(CultureInfo.InvariantCulture, "{0:F" + digits + "}", phi);
		}
		public static string FormatXY(float x, float y)
		{
			return "x=" + Format(x) + "; y=" + Format(y);
		}
		public static string FormatPhi(float phi)
		{
			if (phi == 0F)
				return "";
			return "; phi=" + Format(phi);
		}
		public static float ParseFloat(string s)
		{
			try {
				// Commas become dots, so "1,5" parses as 1.5, but "1,000.5" becomes "1.000.5",
				// which fails and returns NaN.
				s = s.Replace(',', '.');
				return float.Parse(s, CultureInfo.InvariantCulture);
			} catch (FormatException) {}
			return float.NaN;
		}
		public static double ParseDouble(string s)
		{
			try {
				s = s.Replace(',', '.');
				return double.Parse(s, CultureInfo.InvariantCulture);
			} catch (FormatException) {}
			return double.NaN;
		}

		private Strings() {}
	}
}
