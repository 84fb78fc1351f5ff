using System;
using System.Globalization;
using Drareno.Logging;

namespace Drareno.Xml
{
	/// <summary>
	/// should be pretty self-explanatory - contains conversion
	/// methods for shifting between values and their xml info.
	/// 
	/// Currently only applies to more exotic floating point types.
	/// </summary>
	public class XmlUtil
	{
		/// <summary>
		/// Invariant culture keeps text independent of machine locale: 1.5 is always written "1.5",
		/// never "1,5".
		/// </summary>
		private static readonly CultureInfo INV_CULTURE = CultureInfo.InvariantCulture;
        /// <summary>
        /// Used only as the sender passed to LogService by the static parse methods.
        /// </summary>
        static private XmlUtil inst = new XmlUtil();

		private XmlUtil()
		{
		}

		/// <summary>
		/// Should be pretty self-explanatory - int -> string
		/// </summary>
		public static string FromInt(int i)
		{
			return i.ToString(INV_CULTURE);
		}

		/// <summary>
		/// Should be pretty self-explanatory - float -> string
		/// </summary>
		public static string FromFloat(float f)
		{
			return f.ToString(INV_CULTURE);
		}

		/// <summary>
		/// Should be pretty self-explanatory - double -> string
		/// </summary>
		public static string FromDouble(double d)
		{
			return d.ToString(INV_CULTURE);
		}

		/// <summary>
		/// Should be pretty self-explanatory - decimal -> string
		/// </summary>
		public static string FromDecimal(decimal d)
		{
			return d.ToString(INV_CULTURE);
		}
		
		/// <summary>
		/// Should be pretty self-explanatory - string -> int
		/// </summary>
		public static int ToInt(string s)
		{
			try
			{
				// Only FormatException is caught; null input or a value out of int range still
				// throws.
				return int.Parse(s, INV_CULTURE);
			}
			catch(FormatException e)
			{
				LogService.LogError(inst, "ToInt", "Malformed String: \"" + s + "\"", e);
				// Malformed text is logged and read as zero, so "abc" and "0" give the same
				// result.
				return 0;
			}
		}

		/// <summary>
		/// Should be pretty self-explanatory - string -> float
		/// </summary>
		public static float ToFloat(string s)
		{
			try
			{
				// As in ToInt, only format errors fall back to zero; null still throws.
				return float.Parse(s, INV_CULTURE);
			}
			catch(FormatException e)
			{
				LogService.LogError(inst, "ToFloat", "Malformed String: \"" + s + "\"", e);
				return 0f;
			}
		}

		/// <summary>
		/// Should be pretty self-explanatory - string -> double
		/// </summary>
		public static double ToDouble(string s)
		{
			try
			{
				return double.Parse(s, INV_CULTURE);
			}
			catch(FormatException e)
			{
				LogService.LogError(inst, "ToDouble", "Malformed String: \"" + s + "\"", e);
				return 0d;
			}
		}

		/// <summary>
		/// Should be pretty self-explanatory - string -> decimal
		/// </summary>
		public static decimal ToDecimal(string s)
		{
			try
			{
				// Out-of-range values throw rather than falling back to zero.
				return decimal.Parse(s, INV_CULTURE);
			}
			catch(FormatException e)
			{
				LogService.LogError(inst, "ToDecimal", "Malformed String: \"" + s + "\"", e);
				return (decimal)0;
			}
		}
	}
}
