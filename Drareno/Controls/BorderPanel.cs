/*
 * Panel that paints an etched 3D border by default, or a chosen style, around its client area.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Controls
{
	/// <summary>
	/// Summary description for BorderPanel.
	/// </summary>
	public class BorderPanel : Panel
	{
		private Border3DStyle	_bstyle;

		public BorderPanel()
		{
			_bstyle = Border3DStyle.Etched;
		}

		public Border3DStyle BorderStyle
		{
			get { return _bstyle; }
			set
			{
				_bstyle = value;
				// Repaints so the new style shows at once.
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gr = e.Graphics;

			base.OnPaint(e);
			// Drawn after the base paint so the background does not cover the border.
			ControlPaint.DrawBorder3D (gr, ClientRectangle, _bstyle);
		}
	}
}
