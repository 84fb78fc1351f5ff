/*
 * Builds a settings tab that shows one page's metadata in text boxes and reports whether the user
 * has edited it. Setting PageInfo stores the object, fills the boxes and shows its Name in a
 * read-only box. Reading PageInfo builds a fresh object from the editable boxes. Any text change
 * in those boxes raises the ValueChanged flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Drawing;

namespace Drareno.Controls.Tab
{
	public class PageInfoTab : TabPage
	{
		public PageInfoTab( ISettingsDialog parent )
		{
			_parent = parent;
			// Labels are locals because only the text boxes are read or written after
			// construction.
			Label pageLabel = new Label();
			pageBox = new TextBox();
			Label authorLabel = new Label();
			authorBox = new TextBox();
			Label machLabel = new Label();
			machBox = new TextBox();
			Label dateLabel = new Label();
			dateBox = new TextBox();
			Label versionLabel = new Label();
			versionBox = new TextBox();
			Label descLabel = new Label();
			descBox = new TextBox();
			Panel invis = new Panel();
			invis.SuspendLayout();
			SuspendLayout();
			//
			// pageLabel
			//
			pageLabel.Location = new Point( 8, 8 );
			pageLabel.Size = new Size( 80, 24 );
			pageLabel.Name = "pageLabel";
			pageLabel.Text = "Page File:";
			pageLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( pageLabel );
			//
			// pageBox
			//
			pageBox.Location = new Point( 88, 8 );
			pageBox.Size = new Size( 344, 22 );
			pageBox.Text = "";
			// Disabled so the page file name cannot be edited; the Window back color keeps it
			// looking like an ordinary box instead of greyed out.
			pageBox.Enabled = false;
			pageBox.BackColor = SystemColors.Window;
			pageBox.Anchor = ( ( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) );
			Controls.Add( pageBox );
			//
			// authorLabel
			//
			authorLabel.Location = new Point( 8, 40 );
			authorLabel.Size = new Size( 80, 24 );
			authorLabel.Name = "authorLabel";
			authorLabel.Text = "Author:";
			authorLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( authorLabel );
			//
			// authorBox
			//
			authorBox.Location = new Point( 88, 40 );
			authorBox.Size = new Size( 136, 22 );
			authorBox.Text = "";
			// Every editable box shares this handler, so any keystroke in author, machine, date,
			// version or description sets ValueChanged.
			authorBox.TextChanged += new System.EventHandler( OnTextChanged );
			Controls.Add( authorBox );
			//
			// machLabel
			//
			machLabel.Location = new Point( 232, 40 );
			machLabel.Size = new Size( 72, 24 );
			machLabel.Name = "machLabel";
			machLabel.Text = "Machine:";
			machLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( machLabel );
			//
			// machBox
			//
			machBox.Location = new Point( 304, 40 );
			machBox.Size = new Size( 128, 22 );
			machBox.Text = "";
			machBox.Anchor = ( ( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) );
			machBox.TextChanged += new System.EventHandler( OnTextChanged );
			Controls.Add( machBox );
			//
			// dateLabel
			//
			dateLabel.Location = new Point( 8, 72 );
			dateLabel.Size = new Size( 80, 24 );
			dateLabel.Name = "dateLabel";
			dateLabel.Text = "Date:";
			dateLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( dateLabel );
			//
			// dateBox
			//
			dateBox.Location = new Point( 88, 72 );
			dateBox.Size = new Size( 136, 22 );
			dateBox.Text = "";
			dateBox.TextChanged += new System.EventHandler( OnTextChanged );
			Controls.Add( dateBox );
			//
			// versionLabel
			//
			versionLabel.Location = new Point( 232, 72 );
			versionLabel.Size = new Size( 72, 24 );
			versionLabel.Name = "versionLabel";
			versionLabel.Text = "Version:";
			versionLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( versionLabel );
			//
			// versionBox
			//
			versionBox.Location = new Point( 304, 72 );
			versionBox.Size = new Size( 128, 22 );
			versionBox.Text = "";
			versionBox.Anchor = ( ( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) );
			versionBox.TextChanged += new System.EventHandler( OnTextChanged );
			Controls.Add( versionBox );
			//
			// descLabel
			//
			descLabel.Location = new Point( 8, 104 );
			descLabel.Size = new Size( 120, 24 );
			descLabel.Name = "descLabel";
			descLabel.Text = "Description:";
			descLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add( descLabel );
			//
			// descBox
			//
			descBox.AutoSize = true;
			descBox.AcceptsReturn = true;
			descBox.Multiline = true;
			// Fill docking overrides the location and size below: the box takes whatever area the
			// top-docked panel and the tab's dock padding leave free.
			descBox.Dock = DockStyle.Fill;
			descBox.Location = new Point( 8, 137 );
			descBox.Size = new Size( 424, 104 );
			descBox.ScrollBars = ScrollBars.Vertical;
			descBox.Text = "";
			descBox.TextChanged += new System.EventHandler( OnTextChanged );
			Controls.Add( descBox );
			//
			// invis
			//
			invis.Location = new Point( 0, 0 );
			// This panel is docked to the top and 128 pixels high, so the filled description box
			// starts below the fixed-position fields instead of covering them.
			invis.Size = new Size( 1, 128 );
			invis.Dock = DockStyle.Top;
			Controls.Add( invis );
			//
			// PageInfoTab
			//
			DockPadding.Bottom = 8;
			DockPadding.Left = 8;
			DockPadding.Right = 8;
			Location = new Point( 4, 25 );
			Size = new Size( 440, 249 );
			Name = "infoPage";
			Text = "Info";
			invis.ResumeLayout( false );
			ResumeLayout( false );
		}

		public Drareno.Drawing.PageInfo PageInfo
		{
			get
			{
				// A new object is built on each read from the five editable boxes only; the file
				// name shown in pageBox is not copied into it.
				Drareno.Drawing.PageInfo info = new PageInfo();
				info.UserName = authorBox.Text;
				info.MachineName = machBox.Text;
				info.CreationTime = dateBox.Text;
				info.Version = versionBox.Text;
				info.Description = descBox.Text;
				return info;
			}
			set
			{
				// The reference is kept so UpdateFileName can show its Name later, including after
				// the tab becomes visible again.
				_info = value;
				// Assigning text raises TextChanged for each box whose text actually differs,
				// which also sets the changed flag.
				authorBox.Text = _info.UserName;
				machBox.Text = _info.MachineName;
				dateBox.Text = _info.CreationTime;
				versionBox.Text = _info.Version;
				descBox.Text = _info.Description;
				UpdateFileName();
			}
		}

		/// <summary>
		/// Only OnTextChanged assigns the flag, and only to true; nothing in this class clears it
		/// back to false.
		/// </summary>
		public bool ValueChanged
		{
			get
			{
				return _valueChanged;
			}
		}

		private void UpdateFileName()
		{
			// With no PageInfo assigned yet the box is cleared to an empty string.
			pageBox.Text = _info != null ? _info.Name : "";
		}

		private void OnTextChanged( object sender, EventArgs e )
		{
			_valueChanged = true;
		}

#region Overridden Methods
		/// <summary>
		/// Adjust UI if shown
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged( EventArgs e )
		{
			// Refreshes the file name on each show or hide, so a Name changed on the stored object
			// while the tab was hidden appears when it is shown.
			UpdateFileName();
			base.OnVisibleChanged( e );
		}
#endregion

#region Member Variables
		private TextBox pageBox;
		private TextBox descBox;
		private TextBox authorBox;
		private TextBox machBox;
		private TextBox dateBox;
		private TextBox versionBox;
		private ISettingsDialog _parent;
		private PageInfo _info;
		private bool _valueChanged = false;
#endregion
	}
}
