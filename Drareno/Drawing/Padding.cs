using System;
using System.ComponentModel;

using Drareno.Util;

namespace Drareno.Drawing {
	/// <summary>
	/// Specifies the insets for a <see cref="PageDesigner"/> working area
	/// when displaying a page contents.  Setting this value too large may
	/// prevent the page view from scrolling.
	/// </summary>
	/// 
	[TypeConverter (typeof (ExpandableObjectConverter))]
	public class Padding  {

		/// <summary>
		/// Creates a padding object with zero x and y values.
		/// </summary>
		/// 
		public Padding () {}
		
		/// <summary>
		/// Creates a new padding object with the specified
		/// x and y value.
		/// </summary>
		/// <param name="x">The padding x value.</param>
		/// <param name="y">The padding y value.</param>
		/// 
		public Padding (float x, float y) {
			_x = x;
			_y = y; 
		}

		/// <summary>
		/// Determines if the padding is of default value.
		/// </summary>
		/// 
		public bool IsDefault { 
			get { return (_x == 0 && _y == 0); }
		}

		/// <summary>
		/// Gets or sets the x value of the Padding object.
		/// </summary>
		///
		/// <remarks>
		/// If you want to configure the Padding, use the constructor
		/// instead, because there are legacy clients that must get the
		/// values independently, but you have only one event when the
		/// result must be recalculated, so constructor should be used.
		/// </remarks>
		/// 
		public float X {
			get { return (float)_x; }
			// Negative values are clamped to zero here; the constructor and Set(float, float) do
			// not clamp.
			set { _x = System.Math.Max (0, value); }
		}

		/// <summary>
		/// Gets or sets the y value of the Padding object.
		/// </summary>
		///
		/// <remarks>
		/// If you want to configure the Padding, use the constructor
		/// instead, because there are legacy clients that must get the
		/// values independently, but you have only one event when the
		/// result must be recalculated, so constructor should be used.
		/// </remarks>
		/// 
		public float Y {
			get { return (float)_y; }
			set { _y = System.Math.Max (0, value); }
		}

		/// <summary>
		/// Gets or sets the x and y value of the Padding object.
		/// </summary>
		/// <remarks>
		/// If you want to configure the Padding, use the constructor
		/// instead, because there are legacy clients that must get the
		/// values independently.
		/// </remarks>
		/// 
		public float All {
			get {
				// NaN signals that x and y differ, so there is no single common value.
				if (_x != _y) return Single.NaN;
				else return _x;
			} 
			// Both values are clamped to zero or more and set together.
			set { _x = _y = System.Math.Max (0, value); }
		}

		/// <summary>
		/// Sets the value of this instance to match another instance.
		/// </summary>
		/// <param name="p">The source padding object.</param>
		/// 
		public void Set(Padding p) { 
			// Copies through the getters, so a null argument throws.
			_x = p.X; 
			_y = p.Y;
		}
		
		/// <summary>
		/// Sets the value of this instance to the specified x and y
		/// values.
		/// </summary>
		/// <param name="x">The x value.</param>
		/// <param name="y">The y value.</param>
		///
		public void Set (float x, float y) { 
			_x = x; 
			_y = y;
		}

		/// <summary>
		/// Returns the string representation of this padding object.
		/// </summary>
		///
		public override string ToString () { 
			return "x=" + Strings.Format (_x) + "; y=" + Strings.Format (_y); 
		}

		private float _x; 
		private float _y;
	}
}
