/*
 * A tab page of check boxes that edits an XmlFormatOptions flag set. Five item boxes map to flag
 * bits, an "all" box tracks whether none, some or all of them are set, and a "default" box reports
 * or applies the DefaultOptions value. Options is read from and written to the item boxes, and two
 * reentrancy flags keep the boxes' change handlers from triggering each other in loops.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Drareno.Drawing;

namespace Drareno.Controls.Tab
{
	public class FormatOptionsTab : TabPage
	{
		private Panel panel;
		private CheckBox checkImages;
		private CheckBox checkPens;
		private CheckBox checkAttribs;
		private CheckBox checkContext;
		private CheckBox checkPages;
		private CheckBox checkAll;
		private CheckBox checkDefault;
		
		private XmlFormatOptions _default = XmlFormatOptions.Default;
		/// <summary>
		/// The value last given to the Options setter; ValueChanged compares against it, so it
		/// reads None until Options is first set.
		/// </summary>
		private XmlFormatOptions _original = XmlFormatOptions.None;
		
		/// <summary>
		/// True while one handler is setting the "all" or item boxes, so the CheckedChanged events
		/// that raises are ignored instead of recursing.
		/// </summary>
		private bool _change = false;
		/// <summary>
		/// True while code sets checkDefault or applies the defaults, so OnCheckDefaultChanged does
		/// not reapply the defaults in a loop.
		/// </summary>
		private bool _defaultChange = false;

		public FormatOptionsTab() 
		{
			GroupBox group = new GroupBox();
			
			checkImages = new CheckBox();
			checkPens = new CheckBox();
			checkAttribs = new CheckBox();
			checkContext = new CheckBox();
			checkPages = new CheckBox();
			checkAll = new CheckBox();
			checkDefault = new CheckBox();
			panel = new Panel();
			
			group.Location = new System.Drawing.Point(8, 4);
			group.Size = new System.Drawing.Size(384, 104);

			checkImages.Location = new System.Drawing.Point(16, 16);
			checkImages.Size = new System.Drawing.Size(180, 24);
			checkImages.Name = "checkImages";
			checkImages.Text = "Include Images";
			checkImages.CheckedChanged += new EventHandler(OnItemCheckChanged);

			checkAttribs.Location = new System.Drawing.Point(204, 16);
			checkAttribs.Size = new System.Drawing.Size(180, 24);
			checkAttribs.Name = "checkAttribs";
			checkAttribs.Text = "Include Plot Attributes";
			checkAttribs.CheckedChanged += new EventHandler(OnItemCheckChanged);

			checkPens.Location = new System.Drawing.Point(16, 48);
			checkPens.Size = new System.Drawing.Size(180, 24);
			checkPens.Name = "checkPens";
			checkPens.Text = "Include Draw Attributes";
			checkPens.CheckedChanged += new EventHandler(OnItemCheckChanged);

			checkContext.Location = new System.Drawing.Point(204, 48);
			checkContext.Size = new System.Drawing.Size(180, 24);
			checkContext.Name = "checkContext";
			checkContext.Text = "Include Draw Context";
			checkContext.CheckedChanged += new EventHandler(OnItemCheckChanged);

			checkPages.Location = new System.Drawing.Point(16, 80);
			checkPages.Size = new System.Drawing.Size(180, 24);
			checkPages.Name = "checkPages";
			checkPages.Text = "Include Pages";
			checkPages.CheckedChanged += new EventHandler(OnItemCheckChanged);

			checkAll.Location = new System.Drawing.Point(16, 120);
			checkAll.Size = new System.Drawing.Size(180, 24);
			checkAll.Name = "checkAll";
			checkAll.Text = "Include All";
			checkAll.ForeColor = SystemColors.ControlText;
			checkAll.CheckedChanged += new EventHandler(OnCheckAllChanged);

			checkDefault.Location = new System.Drawing.Point(204, 120);
			checkDefault.Size = new System.Drawing.Size(180, 24);
			checkDefault.Name = "checkDefault";
			checkDefault.Text = "Use Default Options";
			checkDefault.ForeColor = SystemColors.ControlText;
			checkDefault.CheckedChanged += new EventHandler(OnCheckDefaultChanged);

			this.Controls.Add(panel);
			panel.Controls.Add(checkImages);
			panel.Controls.Add(checkAttribs);
			panel.Controls.Add(checkPens);
			panel.Controls.Add(checkContext);
			panel.Controls.Add(checkPages);
			panel.Controls.Add(group);
			panel.Controls.Add(checkAll);
			panel.Controls.Add(checkDefault);

			// With only Top anchored, the panel's horizontal position is not tied to either edge
			// when the tab is resized.
			panel.Anchor = AnchorStyles.Top;
			panel.Location = new System.Drawing.Point(-100, 8);
			panel.Size = new System.Drawing.Size(400, 152);
			panel.Name = "panel";
            
			this.DockPadding.All = 4;
			this.Name = "optionsTab";
			this.Text = "Format Options";
		}

        public XmlFormatOptions DefaultOptions
        {
            get { return _default; }
	        set
            {
                _default = value;
                // Re-evaluates the default box, since the current options may now match or stop
                // matching the new defaults.
                ChangeDefaultCheck();
            }
        }

        public bool ShowDefault
        {
            // Only enables or disables the box; it stays visible either way.
            set { checkDefault.Enabled = value; }
        }

		public XmlFormatOptions Options
		{
			get
			{
				XmlFormatOptions options = XmlFormatOptions.None;

				if (checkImages.Checked)
					options |= XmlFormatOptions.Images;
				if (checkPens.Checked)
					options |= XmlFormatOptions.Pens | XmlFormatOptions.Brushes;
				if (checkAttribs.Checked)
					options |= XmlFormatOptions.Attributes;
				if (checkContext.Checked)
					options |= XmlFormatOptions.Context;
				if (checkPages.Checked)
					options |= XmlFormatOptions.Pages;

				return options;
			}
			set 
			{
				_original = value;
				// Changing checkAll here can fire OnCheckAllChanged, which sets every item box to
				// match it; the item assignments below run afterwards and overwrite that with the
				// exact bits of the value.
				if (value == XmlFormatOptions.All)
					checkAll.CheckState = CheckState.Checked;
				else if (value == XmlFormatOptions.None)
					checkAll.CheckState = CheckState.Unchecked;
				else
					checkAll.CheckState = CheckState.Indeterminate;

				checkImages.Checked = ((value & XmlFormatOptions.Images) != 0);
				checkPens.Checked = ((value & XmlFormatOptions.Pens) != 0);
				checkAttribs.Checked = ((value & XmlFormatOptions.Attributes) != 0);
				checkContext.Checked = ((value & XmlFormatOptions.Context) != 0);
				checkPages.Checked = ((value & XmlFormatOptions.Pages) != 0);

                ChangeDefaultCheck();
			}
		}

		public bool ValueChanged
		{
			// Compares the boxes rebuilt as flags, not the stored value, so a bit the getter never
			// sets makes this true even if no box was touched.
			get { return Options != _original; }
		}
		
		public IDictionary Attributes
		{
			get { 
				IDictionary map = new SortedList();
				// A single entry keyed by XmlFormatUtil.OPTIONS holding the current flags.
				map.Add(XmlFormatUtil.OPTIONS, Options);
				return map;
			}
		}
		
		#region Event Handling

        private void OnCheckAllChanged(object sender, System.EventArgs e)
        {
            if (!_change)
            {
                _change = true;

                // Chained assignment gives every item box the "all" box's Checked state; an
                // indeterminate box counts as checked, so all items become checked then.
                checkContext.Checked = checkAttribs.Checked =
                    checkImages.Checked = checkPens.Checked =
                    checkPages.Checked = checkAll.Checked;

                ChangeDefaultCheck();

                _change = false;
            }
        }

        private void OnItemCheckChanged(object sender, System.EventArgs e)
        {
            if (!_change)
            {
                _change = true;
                // Reads the flags from the boxes as they stand after the user's click, then sets
                // the "all" box to Checked, Unchecked or Indeterminate from that.
                XmlFormatOptions options = this.Options;

				if (options == XmlFormatOptions.All)
					checkAll.CheckState = CheckState.Checked;
				else if (options == XmlFormatOptions.None)
					checkAll.CheckState = CheckState.Unchecked;
				else
					checkAll.CheckState = CheckState.Indeterminate;

                ChangeDefaultCheck();

                _change = false;
            }
        }


        private void ChangeDefaultCheck()
        {
            if (!_defaultChange)
            {
                _defaultChange = true;
                // Setting Checked fires OnCheckDefaultChanged, but the flag set above keeps it
                // from applying the defaults again.
                checkDefault.Checked = this.Options == this.DefaultOptions;
                _defaultChange = false;
            }
        }

        private void OnCheckDefaultChanged(object sender, System.EventArgs e)
        {
            if (checkDefault.Checked)
            {
                if (!_defaultChange)
                {
                    _defaultChange = true;
                    // The Options setter changes the item boxes and calls ChangeDefaultCheck,
                    // which does nothing while the flag is set, so the default box stays checked.
                    this.Options = DefaultOptions;
                    _defaultChange = false;
                }
            }
            else
                ChangeDefaultCheck();
        }

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Applies pending layout when the tab is shown.
			if (Visible)
				ResumeLayout(true);

			base.OnVisibleChanged(e);
		}

		#endregion
	}
}
