/*
 * Provides a dialog for editing the minimum and maximum line thresholds of the log buffer. Each
 * text box is re-validated on every edit. An invalid value turns that box red and disables OK. The
 * parsed values sit in _minLines and _maxLines, which the properties expose. Set and the property
 * setters clamp values so the minimum stays at or below the maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Logging
{
	internal class SettingsDialog : Form
	{
		private Button ok;
		private TextBox minBox;
		private TextBox maxBox;
	
		public SettingsDialog(LogView view)
		{
			Owner = view;

			minBox = new TextBox();
			maxBox = new TextBox();
			ok = new Button();

			Button cancel = new Button();
			Label minLabel = new Label();
			Label maxLabel = new Label();

			SuspendLayout();
			
			minLabel.Location = new Point(8, 4);
			minLabel.Size = new Size(180, 24);
			minLabel.Name = "minLabel";
			minLabel.Text = "Minimum Lines Threshold:";			
			minLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(minLabel);

			minBox.ForeColor = Color.Black;
			minBox.Location = new Point(196, 8);
			minBox.Size = new Size(64, 24);
			// Field initializers have already run, so the box shows 500. The text is set before
			// the TextChanged handler is attached, so no validation runs here.
			minBox.Text = _minLines.ToString();
			minBox.TabStop = true;
			minBox.TextAlign = HorizontalAlignment.Right;
			minBox.TextChanged += new EventHandler(OnMinLinesChanged);
			Controls.Add(minBox);

			maxLabel.Location = new Point(8, 40);
			maxLabel.Size = new Size(180, 24);
			maxLabel.Name = "maxLabel";
			maxLabel.Text = "Maximum Lines Threshold:";			
			maxLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(maxLabel);

			maxBox.ForeColor = Color.Black;
			maxBox.Location = new Point(196, 40);
			maxBox.Size = new Size(64, 24);
			maxBox.Text = _maxLines.ToString();
			maxBox.TabStop = true;
			maxBox.TextAlign = HorizontalAlignment.Right;
			maxBox.TextChanged += new EventHandler(OnMaxLinesChanged);
			Controls.Add(maxBox);

			// Because both buttons carry a DialogResult, clicking either closes the dialog with
			// that result.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(40, 80);
			ok.Name = "ok";
			ok.Text = "OK";
			ok.Size = new Size(80, 30);
			Controls.Add(ok);

			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(148, 80);
			cancel.Name = "cancel";
			cancel.Text = "cancel";
			cancel.Size = new Size(80, 30);
			Controls.Add(cancel);			

			AcceptButton = ok;
			CancelButton = cancel;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;

			AutoScale = false;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(268, 120);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			Name = "SettingsDialog";
			Text = "Adjust Buffer Size...";
	
			ResumeLayout(false);
		}


		private int _minLines = 500;
		private int _maxLines = 1000;

		public int MinLines
		{
			get { return _minLines; }
			set 
			{ 
				// Clamps to the range [1, _maxLines]: with a maximum of 1000, a value of 2000
				// becomes 1000 and a value of 0 becomes 1. Setting the text then runs
				// OnMinLinesChanged again.
				_minLines = Math.Max(1, Math.Min(value, _maxLines));
				minBox.Text = _minLines.ToString();
				minBox.SelectAll();
			}
		}

		public int MaxLines
		{
			get { return _maxLines; }
			set 
			{ 
				// Only a lower bound applies here: with a minimum of 500, a value of 100 becomes
				// 500.
				_maxLines = Math.Max(value, _minLines);
				maxBox.Text = _maxLines.ToString();
				maxBox.SelectAll();
			}
		}

		public void Set(int minLines, int maxLines)
		{
			// The pair is put in order, so Set(800, 200) stores a minimum of 200 and a maximum of
			// 800. Both fields are assigned before the text changes, so the handlers check against
			// the new pair.
			_minLines = Math.Min(minLines, maxLines);
			_maxLines = Math.Max(minLines, maxLines);
			minBox.Text = _minLines.ToString();
			maxBox.Text = _maxLines.ToString();
			minBox.SelectAll();
		}

		/// <summary>
		/// Guards against re-entry if the handler runs again while it is still handling a change.
		/// </summary>
		private bool _changeMinLines = false;
	
		private void OnMinLinesChanged(object sender, EventArgs e)
		{
			if(!_changeMinLines)
			{
				_changeMinLines = true;
				bool ok = false;
				if(minBox.Text.Length > 0)
				{
					try
					{
						// An out-of-range number is still stored even though OK is then disabled.
						// If parsing throws, the previous value is kept.
						_minLines = ParseInt(minBox.Text);
						ok = _minLines >= 1 && _minLines <= _maxLines;
					}
					catch(FormatException)
					{						
					}
					catch(OverflowException)
					{
					}
				}
				minBox.ForeColor = ok ? Color.Black : Color.Red;
				// OK reflects only the box that was just edited; the other box is not re-checked.
				this.ok.Enabled = ok;
				_changeMinLines = false;
			}
		}
	
		private bool _changeMaxLines = false;
	
		private void OnMaxLinesChanged(object sender, EventArgs e)
		{
			if(!_changeMaxLines)
			{
				_changeMaxLines = true;
				bool ok = false;
				if(maxBox.Text.Length > 0)
				{
					try
					{
						_maxLines = ParseInt(maxBox.Text);
						// Only the maximum is checked here, so lowering it below the minimum
						// leaves the minimum box's colour unchanged.
						ok = _maxLines >= _minLines;
					}
					catch(FormatException)
					{						
					}
					catch(OverflowException)
					{
					}
				}
				maxBox.ForeColor = ok ? Color.Black : Color.Red;
				this.ok.Enabled = ok;
				_changeMaxLines = false;
			}
		}

		private static int ParseInt(string s)
		{
			// NumberStyles.Integer accepts surrounding whitespace and a leading sign, so "-5"
			// parses and then fails the range check.
			return int.Parse(s, System.Globalization.NumberStyles.Integer);
		}
	}
}
