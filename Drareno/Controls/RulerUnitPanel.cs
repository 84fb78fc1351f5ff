using System.Drawing;
using System.Windows.Forms;

using Drareno.Drawing;

namespace Drareno.Controls {
	/// <summary>
	/// A custom <see cref="Panel"/> that paints the ruler unit of measure.
	/// </summary>
	/// 
	public class RulerUnitPanel : Panel {

		/// <summary>
		/// Creates a new <see cref="Panel"/> with the ruler's info.
		/// </summary>
		/// 
		public RulerUnitPanel (RulerInfo info) {
			 _info = info;
			 _cStrFormat = new StringFormat();
			 _cStrFormat.Alignment = StringAlignment.Center;
		}

		protected override void OnPaintBackground(PaintEventArgs e) {

			Graphics g = e.Graphics;
			// The brush is created on every paint and disposed at the end, so it must not be kept
			// beyond this method.
			Brush brush = new SolidBrush(_info.LabelColor);
			

			g.Clear(SystemColors.Control);

			// Draw outer border
			int width = Width - 1;
			// One pixel is subtracted so the border lines land on the last visible row and column
			// instead of outside the client area.
			int height = Height - 1;

			g.DrawLine(SystemPens.ControlDarkDark, 0, height, width, height);
			g.DrawLine(SystemPens.ControlDarkDark, width, 0, width, height);
			g.DrawLine(SystemPens.ControlDarkDark, 0, 0, width, 0);
			g.DrawLine(SystemPens.ControlDarkDark, 0, 0, 0, height);

			// Write the unit of measure in the middle of the panel.
			if(_info.Font != null) {
				// The text is centered on x = width / 2 because the format uses center alignment,
				// and it starts one pixel below the top border.
				g.DrawString(
					_info.Metric ? "mm" : "in", 
					_info.Font, 
					brush, 
					width / 2, 1, 
					_cStrFormat);
			}

			brush.Dispose();
		}

		private RulerInfo     _info;
		private StringFormat  _cStrFormat;
	}
}
