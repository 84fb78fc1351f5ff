/*
 * Wraps one child control and keeps it inset by BorderWidth pixels on every side, so the exposed
 * margin shows as a border. For example, a 100x50 control with width 3 puts the child at (3,3),
 * sized 94x44.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear {
	internal class BorderControl : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Control _userControl;
		private int _borderWidth = 3;
		private int _borderDoubleWidth = 2*3;

		public BorderControl(System.Windows.Forms.Control userControl) {
			_userControl = userControl;
			Controls.Add(_userControl);
		}

		public int BorderWidth {
			get {
				return _borderWidth;
			}
			set {
				if (_borderWidth != value) {
					_borderWidth = value;
					// The cached sum must follow every width change, and the forced resize re-lays
					// out the child at once.
					_borderDoubleWidth = _borderWidth + _borderWidth;
					OnResize(EventArgs.Empty);
				}
			}
		}

		protected override void OnResize(EventArgs e) {
			if (_userControl != null) {
				Size size = Size;
				_userControl.Location = new Point(_borderWidth, _borderWidth);
				_userControl.Size = new Size(size.Width - _borderDoubleWidth, size.Height - _borderDoubleWidth);
			}
			base.OnResize(e);
		}
	}
}
