/*
 * Prompts for a zoom factor typed as a percentage and converts it to and from a scale factor,
 * where 100 means 1.0. The text box is checked on every edit: OnTextChanged reads it back through
 * ScaleFactor and enables OK only while the value parses and lies within MinScale to MaxScale, and
 * turns the text red otherwise. MinScale and MaxScale clamp each other and are capped at 1/1000
 * and 1000. Set them before ScaleFactor, because its setter clamps to whatever range is in force
 * at that moment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Drareno.Util;
using Drareno.Drawing;

namespace Drareno.Controls {
	/// <summary>
	/// Dialog that prompts for a scaling factor.
	/// </summary>
	/// 
	public class ZoomFactorDialog : Form {

		public ZoomFactorDialog () : base () {
			Label zoomLabel   = new Label ();
			Label percentLabel = new Label ();

			box         = new TextBox ();
			ok          = new Button ();
			Button cancel = new Button ();

			SuspendLayout ();

			zoomLabel.Location  = new Point (8, 8);
			zoomLabel.Size      = new Size (128, 24);
			zoomLabel.Name      = "zoomLabel";
			zoomLabel.Text      = "Zoom Factor:";
			zoomLabel.TextAlign = ContentAlignment.MiddleRight;

			box.AutoSize  = false;
			box.Location  = new Point (136, 8);
			box.Size      = new Size (56, 24);
			// Set before the TextChanged handler is attached, so this initial value is not
			// validated and OK starts enabled.
			box.Text      = "100";
			box.TextAlign = HorizontalAlignment.Center;
			box.TextChanged += new System.EventHandler(OnTextChanged);

			ok.DialogResult = DialogResult.OK;
			ok.Location     = new Point (24, 48);
			ok.Size         = new Size (88, 32);
			ok.TabIndex     = 2;
			ok.Name         = "okButton";
			ok.Text         = "OK";

			cancel.DialogResult  = DialogResult.Cancel;
			cancel.Location = new Point (136, 48);
			cancel.Size     = new Size (88, 32);
			cancel.Name     = "cancelButton";
			cancel.Text     = "cancel";

			percentLabel.Location = new Point (200, 8);
			percentLabel.Size = new Size (24, 24);
			percentLabel.Name = "percentLabel";
			percentLabel.Text = "%";
			percentLabel.TextAlign = ContentAlignment.MiddleLeft;

			Controls.Add (zoomLabel);
			Controls.Add (box);
			Controls.Add (percentLabel);
			Controls.Add (ok);
			Controls.Add (cancel);

			AcceptButton       = ok;
			CancelButton       = cancel;
			MaximizeBox        = false;
			MinimizeBox        = false;
			ShowInTaskbar      = false;
			
			AutoScale          = false;
			AutoScaleBaseSize  = new System.Drawing.Size(5, 13);
			ClientSize         = new Size(234, 86);
			

			FormBorderStyle    = FormBorderStyle.FixedDialog;
			
			StartPosition      = FormStartPosition.CenterParent;
			Name               = "ZoomFactorDialog";
			Text               = "Enter Zoom Factor...";

			ResumeLayout (false);
		}

		/// <summary>
		/// Returns the zoom/scale factor.
		/// </summary>
		/// 
		public double ScaleFactor {
			// Percent text to factor, so 250 gives 2.5; a FormatException from the parse is caught
			// by OnTextChanged.
			get { return (Strings.ParseFloat (box.Text) / 100f); }
			set {
				// Out-of-range values are clamped, not rejected: with MaxScale 4, setting 5 writes
				// 400 into the box.
				double scale = System.Math.Min (System.Math.Max (value, _minScale), _maxScale);
				box.Text = Strings.Format(scale * 100d);
			}
		}

		public double MinScale {
			get { return _minScale; }
			// The lower bound is 1/MAX_SCALE, which is 0.001, and it can never exceed the current
			// maximum; to raise both limits, set MaxScale first.
			set { _minScale = System.Math.Min (System.Math.Max (value, 1d / MAX_SCALE), _maxScale); }
		}

		public double MaxScale {
			get { return _maxScale; }
			set { _maxScale = System.Math.Min (System.Math.Max (value, _minScale), MAX_SCALE); }
		}

		private void OnTextChanged (object sender, EventArgs e) {
			if (box.Text.Length > 0) {
				try {
					float factor = (float)ScaleFactor;
					// Empty text, a parse failure, NaN or an out-of-range value all fall through
					// to the red, disabled state below.
					if (!Single.IsNaN (factor) && factor >= _minScale && factor <= _maxScale) {
						box.ForeColor = Color.Black;
						ok.Enabled = true;
						return;
					}
				} catch (FormatException) {}
			}
			box.ForeColor = Color.Red;
			ok.Enabled    = false;
		}

		private TextBox box;
		private Button ok;

		private double _minScale = Scaling.DefaultMinScale;
		private double _maxScale = Scaling.DefaultMaxScale;

		private static readonly CultureInfo INV_CULTURE = CultureInfo.InvariantCulture;
		private static readonly double MAX_SCALE = 1000d;
	}
}
