/*
 * Chooses which parts of the XML format to include. Five item checkboxes map to XmlFormatOptions
 * flags, checkAll shows and sets them all at once, and checkDefault shows whether the current set
 * equals DefaultOptions and applies it when checked. Options is computed from the checkboxes on
 * every read, and its setter writes them back. Two flags stop CheckedChanged events from
 * cascading: _change keeps checkAll and the items from updating each other in a loop, and
 * _defaultChange keeps checkDefault and the options from doing the same. Attributes wraps Options
 * in a dictionary under XmlFormatUtil.OPTIONS.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Serial;
using Drareno.Drawing;

namespace Drareno.Controls
{
	public class OptionsDialog : Form
	{
		CheckBox checkImages, checkPens, checkAttribs, 
			checkContext, checkPages, checkAll, checkDefault;

		/// <summary>
		/// checkDefault is compared against this value until DefaultOptions is set.
		/// </summary>
		XmlFormatOptions _default = XmlFormatOptions.SaveDefault;
		/// <summary>
		/// _change guards the link between checkAll and the items; _defaultChange guards the link
		/// between checkDefault and the options.
		/// </summary>
		bool _change = false, _defaultChange = false;

		public OptionsDialog ()
		{
			Button ok = new Button ();
			Button cancel = new Button ();
			GroupBox box = new GroupBox ();
			checkImages = new CheckBox ();
			checkPens = new CheckBox ();
			checkAttribs = new CheckBox ();
			checkContext = new CheckBox ();
			checkPages = new CheckBox ();
			checkAll = new CheckBox ();
			checkDefault = new CheckBox ();
			// Layout is suspended while the controls are created and placed, and resumed at the
			// end of the constructor.
			this.SuspendLayout ();

			// ok
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point (70, 168);
			ok.Name = "ok";
			ok.Size = new Size (80, 28);
			ok.Text = "OK";

			// cancel
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point (258, 168);
			cancel.Name = "cancel";
			cancel.Size = new Size (80, 28);
			cancel.Text = "cancel";

			// group box
			box.Location = new Point (8, 4);
			box.Size = new Size (392, 104);

			// checkImages
			checkImages.Location = new Point (16, 16);
			checkImages.Name = "checkImages";
			checkImages.Size = new Size (180, 24);
			checkImages.Text = "Include Images";
			checkImages.CheckedChanged += new EventHandler (OnItemCheckChanged);

			// checkAttribs
			checkAttribs.Location = new Point (204, 16);
			checkAttribs.Name = "checkAttribs";
			checkAttribs.Size = new Size (180, 24);
			checkAttribs.Text = "Include Plot Attributes";
			checkAttribs.CheckedChanged += new EventHandler (OnItemCheckChanged);

			// checkPens
			checkPens.Location = new Point (16, 48);
			checkPens.Name = "checkPens";
			checkPens.Size = new Size (180, 24);
			checkPens.Text = "Include Pens and Brushes";
			checkPens.CheckedChanged += new EventHandler (OnItemCheckChanged);
			
			// checkContext
			checkContext.Location = new Point (204, 48);
			checkContext.Name = "checkContext";
			checkContext.Size = new Size (180, 24);
			checkContext.Text = "Include Draw Context";
			checkContext.CheckedChanged += new EventHandler (OnItemCheckChanged);
			
			// checkPages
			checkPages.Location = new Point (16, 80);
			checkPages.Name = "checkPages";
			checkPages.Size = new Size (180, 24);
			checkPages.Text = "Include Pages";
			checkPages.CheckedChanged += new EventHandler (OnItemCheckChanged);
			
			checkAll.ForeColor = SystemColors.ControlText;
			checkAll.Location = new Point (16, 120);
			checkAll.Name = "checkAll";
			checkAll.Size = new Size (180, 24);
			checkAll.Text = "Include All";
			checkAll.CheckedChanged += new EventHandler (OnCheckAllChanged);

			checkDefault.ForeColor = SystemColors.ControlText;
			checkDefault.Location = new Point (204, 120);
			checkDefault.Name = "checkDefault";
			checkDefault.Size = new Size (180, 24);
			checkDefault.Text = "Default Options";
			checkDefault.CheckedChanged += new EventHandler (OnCheck_defaultChanged);
			
			this.Controls.Add (checkImages);
			this.Controls.Add (checkAttribs);
			this.Controls.Add (checkPens);
			this.Controls.Add (checkContext);
			this.Controls.Add (checkPages);
			// The group box is only a frame: the checkboxes are children of the form itself and
			// are placed over it.
			this.Controls.Add (box);
			this.Controls.Add (checkAll);
			this.Controls.Add (checkDefault);

			this.Controls.Add (ok);
			this.Controls.Add (cancel);
			// Enter and Escape close the dialog through the DialogResult values of these buttons.
			this.AcceptButton = ok;
			this.CancelButton = cancel;

			this.ShowInTaskbar = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			this.AutoScale = false;
			this.AutoScaleBaseSize = new Size (5, 13);
			this.ClientSize = new Size (408, 204);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "OptionsDialog";
			this.Text = "Format Options...";

			this.ResumeLayout (false);
		}

		/// <summary>
		/// Setting this only re-evaluates checkDefault; the item checkboxes are left unchanged.
		/// </summary>
		public XmlFormatOptions DefaultOptions
		{
			get { return _default; }
			set
			{
				_default = value;
				ChangeDefaultCheck ();
			}
		}
		
		public XmlFormatOptions Options
		{
			get
			{
				XmlFormatOptions opt = XmlFormatOptions.None;
				
				if (checkImages.Checked) opt |= XmlFormatOptions.Images;
				// One checkbox covers both Pens and Brushes, but the setter tests only Pens. A
				// value with Brushes but not Pens therefore reads back without Brushes.
				if (checkPens.Checked) opt |= XmlFormatOptions.Pens | XmlFormatOptions.Brushes;
				if (checkAttribs.Checked) opt |= XmlFormatOptions.Attribs;
				if (checkContext.Checked) opt |= XmlFormatOptions.Context;
				if (checkPages.Checked) opt |= XmlFormatOptions.Pages;

				return opt;
			}
			set
			{
				// checkAll is set first. Any cascade from its own handler is then overwritten by
				// the item assignments that follow, which also re-run OnItemCheckChanged.
				if (value == XmlFormatOptions.All)
					checkAll.CheckState = CheckState.Checked;
				else if (value == XmlFormatOptions.None)
					checkAll.CheckState = CheckState.Unchecked;
				else
					checkAll.CheckState = CheckState.Indeterminate;
					
				checkImages.Checked = (value & XmlFormatOptions.Images) != XmlFormatOptions.None;
				checkPens.Checked = (value & XmlFormatOptions.Pens) != XmlFormatOptions.None;
				checkAttribs.Checked = (value & XmlFormatOptions.Attribs) != XmlFormatOptions.None;
				checkContext.Checked = (value & XmlFormatOptions.Context) != XmlFormatOptions.None;
				checkPages.Checked = (value & XmlFormatOptions.Pages) != XmlFormatOptions.None;
				ChangeDefaultCheck ();
			}
		}

		public IDictionary Attributes
		{
			get
			{
				// A single entry keyed by XmlFormatUtil.OPTIONS, computed from the checkboxes at
				// the time of reading.
				SortedList lst = new SortedList ();
				lst.Add (XmlFormatUtil.OPTIONS, Options);
				return lst;
			}
		}

		void OnCheckAllChanged (object sender, EventArgs e)
		{
			if (! _change)
			{
				_change = true;
				// _change is set, so these five assignments do not each run OnItemCheckChanged and
				// reset checkAll partway through.
				checkContext.Checked = checkAttribs.Checked = checkImages.Checked
					= checkPens.Checked = checkPages.Checked = checkAll.Checked;
				ChangeDefaultCheck ();
				_change = false;
			}
		}

		void OnItemCheckChanged (object sender, EventArgs e)
		{
			if (! _change)
			{
				_change = true;
				XmlFormatOptions opt = Options;
				// checkAll mirrors the item set: Checked when Options equals All, Unchecked when
				// it equals None, and Indeterminate otherwise.
				if (opt == XmlFormatOptions.All)
					checkAll.CheckState = CheckState.Checked;
				else if (opt == XmlFormatOptions.None)
					checkAll.CheckState = CheckState.Unchecked;
				else
					checkAll.CheckState = CheckState.Indeterminate;
					
				ChangeDefaultCheck ();
				_change = false;
			}
		}

		void ChangeDefaultCheck ()
		{
			if (! _defaultChange)
			{
				_defaultChange = true;
				// _defaultChange stops OnCheck_defaultChanged from applying the defaults when this
				// method is what changed checkDefault.
				checkDefault.Checked = (Options == DefaultOptions);
				_defaultChange = false;
			}
		}
		
		void OnCheck_defaultChanged (object sender, EventArgs e)
		{
			// Checking the box applies DefaultOptions through the Options setter, and the flag
			// makes that setter's own ChangeDefaultCheck call skip. Unchecking re-evaluates the
			// box, so it becomes checked again while the options still equal the defaults.
			if (checkDefault.Checked)
			{
				if (! _defaultChange)
				{
					_defaultChange = true;
					Options = DefaultOptions;
					_defaultChange = false;
				}
			}
			else 
				ChangeDefaultCheck ();
		}
	} // end class OptionsDialog
} // end namespace Drareno.Controls
