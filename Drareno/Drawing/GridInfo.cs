/*
 * Holds snap-to-grid settings as public fields, with the size kept in millimetres. Set copies
 * another instance or, given null, resets to a disabled metric grid of size 0, and ToString builds
 * a short label from the fields.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Drareno.Util;

namespace Drareno.Drawing {
	/// <summary>
	/// Stores grid info.
	/// </summary>
	/// 
	public class GridInfo {

		public bool Enabled;
		public bool Metric;
		public float GridSize;
		public bool AlignPositions;
		public bool AlignSizes;

		public GridInfo () {
			Set (null);
		}

		public void Set (GridInfo info) {
			if (info != null) {
				GridSize        = info.GridSize;
				AlignPositions = info.AlignPositions;
				AlignSizes      = info.AlignSizes;
				Enabled         = info.Enabled;
				Metric          = info.Metric;
			} else {
				GridSize = 0;
				AlignPositions = AlignSizes = false;
				Enabled = false;
				Metric = true;
			}
		}

		public override String ToString () {
			StringBuilder str = new StringBuilder ();

			if (Metric) {
				str.Append (Strings.Format (GridSize, 1));
				str.Append (" mm");
			}
			else {
				// Converted at 25.4 mm per inch, so a GridSize of 12.7 gives 0.5 before it is
				// formatted to three decimals and its trailing zeros are trimmed.
				str.Append (Strings.Format (GridSize / 25.4f, 3).TrimEnd ('0'));
				str.Append (" in");
			}

			// The suffix is SP when both sizes and positions align, S for sizes only and P for
			// positions only.
			if (AlignSizes)
				str.Append (AlignPositions ? " SP" : " S");
			else if (AlignPositions) str.Append (" P");

			return str.ToString ();
		}
	}
}
