using System;
using Drareno.Util;
using System.ComponentModel;
using Math = System.Math;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Represents a range of values. With predefined minimum an maximum a 
	/// range is not valid until a value was added.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Range
	{
		public static Range CreateMaxMinRange()
		{
			// Reset leaves min above max, so IsValid stays false until Adjust is called.
			Range r = new Range();
			r.Reset();
			return r;
		}

		public Range() : this(0.0f, 0.0f)
		{
		}

		public Range(float min, float max)
		{
			// Arguments are swapped if needed so min never exceeds max.
			_min = Math.Min(min, max);
			_max = Math.Max(min, max);
		}

		public float Min
		{
			get {return _min;}
			set {Set(value, _max);}
		}

		public float Max
		{
			get {return _max;}
			set {Set(_min, value);}
		}

		public float Diff
		{
			get {return _max - _min;}
		}

		public float Mid
		{
			get {return (_max + _min) / 2.0f;}
		}

		public float GeoMid
		{
			// Only meaningful when both bounds have the same sign; otherwise the product is
			// negative and the result is NaN.
			get {return (float)Math.Sqrt(_max*_min);}
		}

		/// <summary>
		/// True if min an max where set and are correct. Else false.
		/// </summary>
		public bool IsValid
		{
			get {return (_min <= _max);}
		}

		public void Reset()
		{
			_min = float.MaxValue;
			_max = float.MinValue;
		}

		/// <summary>
		/// Sets the value of this Range. If neccessary the parameters
		/// are swapped, so that min is in all cases smaller than max.
		/// </summary>
		/// <param name="min">minimum</param>
		/// <param name="max">maximum</param>
		public void Set(float min, float max)
		{
			_min = Math.Min(min, max);
			_max = Math.Max(min,max);
		}

		/// <summary>
		/// Adjust the current minimum and maximum to contain the given value.
		/// See also <c>Set</c>.
		/// </summary>
		public void Adjust(float val)
		{
			// On a reset range the first value becomes both min and max.
			_min = Math.Min(_min, val);
			_max = Math.Max(_max, val);
		}

		public override string ToString()
		{
			// Min and Max are ordered here, so a reset range still prints in ascending order.
			return "[" 
				+ Strings.Format(Math.Min(Min, Max))
				+ ".."
				+ Strings.Format(Math.Max(Min, Max))
				+ "]";
		}

		float _min;
		float _max;
	}
}
