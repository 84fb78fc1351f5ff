using System;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Drawing;

namespace Drareno.Controls {
	/// <summary>
	/// Provides a horizontal and vertical ruler widget
	/// for a surrounding container.
	/// </summary>
	/// 
	public class Rulers {

		/// <summary>
		/// Creates a horizontal and vertical ruler widget in a
		/// surrounding container.
		/// </summary>
		/// <param name="parent">The container of the rulers.</param>
		/// <param name="info">The ruler configuration info object.</param>
		/// <param name="size">The ruler's size.</param>
		/// 
		public Rulers (Control parent, RulerInfo info, int size) {
			// The same info object is shared with both rulers and the corner, so changes to it
			// show after Update is called.
			_info = info;
			_size = size;

			// The horizontal ruler is added to the parent before the left panel, so docking gives
			// it the full top strip and the left column starts below it.
			_horRuler = new RulerPanel (info, size, true);
			_horRuler.Location = new Point (size, 0);
			_horRuler.Dock = DockStyle.Top;
			_horRuler.VisibleChanged += new EventHandler (OnVisibleChanged);
			parent.Controls.Add (_horRuler);

			_leftPanel = new Panel ();
			_leftPanel.Location = new Point (0, size);
			_leftPanel.Size = new Size (size, size);
			_leftPanel.Dock = DockStyle.Left;
			parent.Controls.Add (_leftPanel);

			_vertRuler = new RulerPanel (info, size, false);
			_vertRuler.Location = new Point (0, size);
			_vertRuler.Dock = DockStyle.Fill;
			// Fill docking lets the vertical ruler take whatever height remains in the left panel
			// under the corner.
			_leftPanel.Controls.Add (_vertRuler);

			_corner = new RulerUnitPanel (info);
			_corner.Dock = DockStyle.Top;
			_corner.Location = new Point (0, 0);
			_corner.Size = new Size (size, size);
			// The corner is added after the vertical ruler so its Top docking claims the first
			// size pixels and the ruler fills below it.
			_leftPanel.Controls.Add (_corner);

			Update ();
		}

		public int Size {
			get { return _size; }
		}

		public void Update () {
			// Only the horizontal ruler and the left panel are toggled; the vertical ruler and
			// corner follow their container's visibility.
			_horRuler.Visible = _leftPanel.Visible = _info.Enabled;
			_corner.Invalidate (false);
		}

		public void Repaint (RectangleF bounds, IPageRef page, int angle) {
			_horRuler.Repaint (bounds, page, angle);
			_vertRuler.Repaint (bounds, page, angle);
		}

		private void OnVisibleChanged (object sender, System.EventArgs e) {
			// Sizes are restored only when the rulers become visible again, so hidden rulers keep
			// whatever size docking left them.
			if (_horRuler.Visible) {
				_horRuler.Height = _size;
				_leftPanel.Width = _size;
				_corner.Size     = new Size (_size, _size);
			}
		}

		private RulerPanel _horRuler;
		private RulerPanel _vertRuler;
		private Panel      _leftPanel;
		private Panel      _corner;

		private RulerInfo _info;
		private int       _size;
	}
}
