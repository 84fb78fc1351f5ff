/*
 * Modal editor for a SourceLayoutProperties model. Font and color pickers, check boxes and a
 * tab-size box write straight into a private working copy, and each accepted change re-renders a
 * read-only RTF preview through UpdateSample. The Properties setter loads a model into both the
 * copy and the controls while the _changed flag mutes the control handlers. The getter hands back
 * a fresh copy, so callers read the result after the dialog closes with OK. Reset Defaults reuses
 * that same setter with a default instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Xml;

namespace Drareno.Controls
{

	/// <summary>Represents a dialog for editing SourceLayoutProperties.</summary>
	public class SourceLayoutDialog : Form
	{

		CheckBox		hiTags;
		CheckBox		lineNr;
		CheckBox		wordWrap;
		Label			tabLabel;
		TextBox			tabBox;
		RichTextBox		sampleBox;

		/// <summary>
		/// Working model edited in place by every handler; it leaves the dialog only as copies
		/// through Properties.
		/// </summary>
		SourceLayoutProperties	_props;
		/// <summary>
		/// True while the Properties setter pushes values into the controls; handlers that check it
		/// then skip, so programmatic edits such as setting tabBox.Text are not written back into
		/// _props.
		/// </summary>
		bool			_changed;


		public SourceLayoutDialog (Form view)
		{
			_props = new SourceLayoutProperties ();
			_changed = false;
			Button		font = new Button ();
			Button		fore = new Button ();
			Button		back = new Button ();
			Button		reset = new Button ();
			hiTags = new CheckBox ();
			lineNr = new CheckBox ();
			wordWrap = new CheckBox ();
			tabLabel = new Label ();
			tabBox = new TextBox();
			sampleBox = new RichTextBox ();
			Button		ok = new Button();
			Button		cancel = new Button();

			SuspendLayout ();

			font.Location = new Point (16, 16);
			font.Name = "font";
			font.Size = new Size (112, 28);
			font.Text = "Font...";
			font.Click += new System.EventHandler (OnClickFont);

			fore.Location = new Point (144, 16);
			fore.Name = "foreground";
			fore.Size = new Size (112, 28);
			fore.Text = "Foreground...";
			fore.Click += new System.EventHandler (OnClickForeground);

			back.Location = new Point (272, 16);
			back.Name = "background";
			back.Size = new Size(112, 28);
			back.Text = "Background...";
			back.Click += new System.EventHandler (OnClickBackground);

			hiTags.Location = new Point (16, 60);
			hiTags.Name = "hiTags";
			hiTags.Size = new Size (192, 24);
			hiTags.Text = "Highlight XML Tags";
			hiTags.Click += new System.EventHandler (OnClickHighlight);
			hiTags.Checked = true;

			lineNr.Location = new Point (16, 88);
			lineNr.Name = "lineNr";
			lineNr.Size = new Size (192, 24);
			lineNr.Text = "Show Line Numbers";
			lineNr.Click += new System.EventHandler (OnClickLineNumber);
			lineNr.Checked = true;

			wordWrap.Location = new Point (16, 116);
			wordWrap.Name = "wordWrap";
			wordWrap.Size = new Size (192, 24);
			wordWrap.Text = "Wrap Lines";
			wordWrap.Click += new System.EventHandler (OnClickWordWrap);
			wordWrap.Checked = true;

			tabLabel.Location = new Point (220, 60);
			tabLabel.Name = "tabLabel";
			tabLabel.Size = new Size (100, 24);
			tabLabel.Text = "Tab Size:";
			tabLabel.TextAlign = ContentAlignment.MiddleRight;

			tabBox.Location = new Point (328, 60);
			tabBox.Size = new Size (56, 22);
			tabBox.Text = "2";
			tabBox.TextAlign = HorizontalAlignment.Right;
			tabBox.TextChanged += new System.EventHandler(OnTextChanged);

			reset.Location = new Point (272, 112);
			reset.Name = "reset";
			reset.Size = new Size(112, 28);
			reset.BackColor = Color.Gainsboro;
			reset.Text = "Reset Defaults";
			reset.Click += new System.EventHandler (OnClickReset);

			sampleBox.Location = new Point (8, 148);
			sampleBox.Multiline = true;				// cheat to be able to set scrollbars ...
			sampleBox.Size = new Size (384, 88);
			sampleBox.Text = "";
			sampleBox.ReadOnly = true;
			sampleBox.ScrollBars = RichTextBoxScrollBars.Vertical;

			// Setting DialogResult on the OK and Cancel buttons closes the modal dialog with that
			// result without any click handler.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point (72, 248);
			ok.Name = "ok";
			ok.Size = new Size (96, 28);
			ok.Text = "OK";

			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point (232, 248);
			cancel.Name = "cancel";
			cancel.Size = new Size (96, 28);
			cancel.Text = "cancel";


			Owner = view;
			AcceptButton = ok;
			CancelButton = cancel;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			AutoScale = false;
			AutoScaleBaseSize = new Size (5, 13);
			ClientSize = new Size(400, 288);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			Name = "LayoutDialog";
			Text = "Xml Layout Style";
			Controls.Add (font);
			Controls.Add (fore);
			Controls.Add (back);
			Controls.Add (hiTags);
			Controls.Add (lineNr);
			Controls.Add (wordWrap);
			Controls.Add (tabLabel);
			Controls.Add (tabBox);
			Controls.Add (reset);
			Controls.Add (sampleBox);
			Controls.Add (ok);
			Controls.Add (cancel);

			ResumeLayout (false);
			// Renders the first preview from the default model; it must come after sampleBox
			// exists, since UpdateSample writes to it.
			UpdateSample ();
		}


		/// <summary>Get/Set the model of the dialog.</summary>
		public SourceLayoutProperties Properties
		{
			// Returns a new copy, so changes the caller makes to it do not reach the dialog's
			// model.
			get { return new SourceLayoutProperties (_props); }
			set
			{
				_changed = true;
				_props.Set (value);
				// The displayed tab size is clamped to at least 1, e.g. a model with TabSize 0
				// shows "1".
				int		n = Math.Max (value.TabSize, 1);
				tabBox.Text = n.ToString();
				hiTags.Checked = value.HighlightTags;
				lineNr.Checked = value.ShowLineNumbers;
				wordWrap.Checked = value.WordWrap;
				UpdateSample ();
				// Cleared only after UpdateSample, so the handlers stay muted until the controls
				// and the preview agree with the new model.
				_changed = false;
			}
		}


		void UpdateSample ()
		{
			string		source;
			// The model itself is serialized to XML and used as the sample text, so the preview
			// shows the current settings formatted with those same settings.
			XmlFacade.Format (_props, out source);
			// Font and colors go on the control directly; the RTF built by Format carries only
			// bold and underline markup and optional line numbers.
			sampleBox.WordWrap = _props.WordWrap;
			sampleBox.Font = _props.Font;
			sampleBox.ForeColor = _props.ForeColor;
			sampleBox.BackColor = _props.BackColor;

			string		rtf = _props.Format (source);
			sampleBox.Rtf = rtf;
		}


		private void OnClickFont (object sender, EventArgs e)
		{
			// Preselects the current font; the model changes only if the user confirms with OK,
			// and the picker is disposed on both paths.
			FontDialog	dlg = new FontDialog ();
			dlg.Font = _props.Font;
			DialogResult	result = dlg.ShowDialog (this);
			if (result == DialogResult.OK)
			{
				_props.Font = dlg.Font;
				UpdateSample ();
			}
			dlg.Dispose ();
		}

		private void OnClickForeground(object sender, EventArgs e)
		{
			// Same pattern as OnClickFont, for the foreground color; the background handler below
			// mirrors it.
			ColorDialog	dlg = new ColorDialog ();
			dlg.Color = _props.ForeColor;
			DialogResult	result = dlg.ShowDialog (this);
			if (result == DialogResult.OK)
			{
				_props.ForeColor = dlg.Color;
				UpdateSample ();
			}
			dlg.Dispose ();
		}

		private void OnClickBackground(object sender, EventArgs e)
		{
			ColorDialog	dlg = new ColorDialog ();
			dlg.Color = _props.BackColor;
			DialogResult	result = dlg.ShowDialog (this);
			if (result == DialogResult.OK)
			{
				_props.BackColor = dlg.Color;
				UpdateSample ();
			}
			dlg.Dispose ();
		}

		private void OnTextChanged (object sender, EventArgs e)
		{
			if (!_changed)
			{
				try
				{
					// note: tabsize is not allowed to be 0, hence nr is initialized to 1
					int		nr = 1;
					// Empty or blank text falls back to 1, and parsed values below 1 are raised to
					// 1, so "0" and "-3" both give tab size 1.
					string	text = tabBox.Text.Trim();
					if (text.Length > 0)
					{
						nr = Math.Max(Int32.Parse (text), 1);
					}
					// Only a real change touches the model, which also stops the reset in the
					// catch block from looping: rewriting the old value re-enters here and finds
					// it equal.
					if (nr != _props.TabSize)
					{
						_props.TabSize = nr;
						UpdateSample ();
					}
				}
				catch (Exception)
				{
					// Non-numeric or out-of-range input such as "abc" or "99999999999" makes
					// Int32.Parse throw; the box is then reset to the model's current tab size.
					tabBox.Text = _props.TabSize.ToString();
				}
			}
		}

		private void OnClickHighlight (object sender, EventArgs e)
		{
			// Same guard in all three check-box handlers: while _changed is set, the Properties
			// setter is syncing the boxes and the model already holds these values.
			if (!_changed)
			{
				_props.HighlightTags = hiTags.Checked;
				UpdateSample ();
			}
		}

		private void OnClickLineNumber (object sender, EventArgs e)
		{
			if (!_changed)
			{
				_props.ShowLineNumbers = lineNr.Checked;
				UpdateSample ();
			}
		}

		private void OnClickWordWrap (object sender, System.EventArgs e)
		{
			if (!_changed)
			{
				_props.WordWrap = wordWrap.Checked;
				UpdateSample ();
			}
		}

		private void OnClickReset (object sender, System.EventArgs e)
		{
			// Goes through the Properties setter, so the model, every control and the preview
			// return to the defaults together.
			Properties = new SourceLayoutProperties ();
		}
	}
}
