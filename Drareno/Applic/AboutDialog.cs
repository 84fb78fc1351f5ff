/*
 * Builds a fixed-size About window describing the assembly that defines the given service view's
 * type. A two-column list view shows that assembly's file name, location, version, build date and
 * runtime version, plus one row per referenced assembly. The left-column labels come from a keyed
 * string table that UpdateResources fills with English defaults only while the table is empty.
 * Callers can therefore replace entries through Resources and call UpdateResources again to
 * relabel the rows. Closing the window or pressing OK only hides it, so one instance can be shown
 * repeatedly, and column widths are refitted each time it becomes visible.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using Drareno.Serial;
using Drareno.Controls;
using Drareno.Icons;

namespace Drareno.Applic {
	/// <summary>
	/// ApplicBar about window for Drareno.Applic
	/// </summary>
	class AboutDialog : Form, IResourceContainer {
		#region Public interface

		/// <summary>
		/// All values are read from the assembly of the view's runtime type, not the executing
		/// assembly, so the dialog describes whichever service the view belongs to.
		/// </summary>
		internal AboutDialog(ServiceView view)
		{
			_resources = new SortedList();

			// initial =Font= values, can be set from service
			Font titleFont = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Bold);
			Font labelFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);

			// initialize properties (=text area item)
			string	_assembly;
			string	_location;
			string	_version;
			DateTime _builddate;
			string _runtime;

			// get info from service application
			Assembly a = view.GetType().Assembly;
			// CodeBase is a URI string, so GetFileName keeps only its last path segment, the
			// assembly's file name.
			_assembly = Path.GetFileName(a.CodeBase);
			_location = a.Location;
			_builddate = File.GetLastWriteTime(_location);
			_runtime = a.ImageRuntimeVersion;

			// extract version from full assembly name string
			_version = a.FullName;
			int index = _version.IndexOf('=');
			if (index >= 0) {
				_version = "v" + _version.Substring(index + 1);
				index = _version.IndexOf(',');
				if (index >= 0) {
					_version = _version.Substring(0, index);
					index = _version.LastIndexOf('.');
					if (index >= 0) _version = _version.Substring(0, index);
				}
			}

#region UI Controls/variables

			// create list view items
			ListViewItem assemblyItem = new ListViewItem(new string[2]{ "Assembly:", _assembly });
			ListViewItem locationItem = new ListViewItem(new string[2]{ "Location:", _location });
			ListViewItem versionItem = new ListViewItem(new string[2]{ "Version:", _version });
			// Formatting with the invariant culture makes the date text the same on every machine
			// locale.
			ListViewItem buildItem = new ListViewItem(new string[2]{ "Build Date:", _builddate.ToString(this.INV) });
			ListViewItem runtimeItem = new ListViewItem(new string[2]{ "Runtime Version:", _runtime });
			
			// create controls
			PictureBox icon = new PictureBox();
			Button okButton = new Button();
			this.leftHeader = new ColumnHeader();
			this.rightHeader = new ColumnHeader();
			this.SuspendLayout();
			// The list starts with five rows in a fixed order, and UpdateResources relabels rows
			// by index, so adding or reordering rows here must be matched there.
			this.propertyView = new ListView() {
				AutoArrange = false,
				BackColor = SystemColors.Control,
				Columns = { this.leftHeader, this.rightHeader },
				ForeColor = SystemColors.WindowText,
				HeaderStyle = ColumnHeaderStyle.None,
				Items = { assemblyItem, locationItem, versionItem, buildItem, runtimeItem },
				Location = new Point(8, 80),
				MultiSelect = false,
				Size = new Size(296, 112),
				Scrollable = true,
				TabStop = false, 
				GridLines = true,
				View = View.Details,
			};
			this.titleLabel = new ShadowLabel() {
				Location = new Point(64, 8),
				Size = new Size(240, 64),
				TextAlign = ContentAlignment.MiddleLeft,
				Font = titleFont,
				ShadowOffset = 3,
				ShadowColor = Color.WhiteSmoke,
				ForeColor = Color.RoyalBlue,
			};
			this.leftHeader.Text = "";
			this.rightHeader.Text = "";
			this.propertyView.BackColor = SystemColors.ControlLightLight;

			// get dependencies from service assembly
			AssemblyName[] deps = a.GetReferencedAssemblies();
			// One row is added per referenced assembly; its label column is left empty, and
			// UpdateResources later labels the first of these rows.
			if (deps.Length > 0) {
				char[] delimiters = new char[2]{',', '='};
				foreach (AssemblyName an in deps) {
					string[] name = Path.GetFileName(an.FullName).Split(delimiters);
					this.propertyView.Items.Add(new ListViewItem(new string[2]{"", name[0] + " [v" + name[2] + "]"}));
				}
			}
			else
				this.propertyView.Items.Add(new ListViewItem(new string[2]{"Dependencies:", ""}));

			// icon for header
			icon.Location = new Point(8, 16);
			icon.Size = new Size(48, 48);
			icon.TabStop = false;
			icon.Image = IconLoader.LoadImage("InfoLarge.ico");
			icon.SizeMode = PictureBoxSizeMode.StretchImage;

			// set buttons (dialog buttons)
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(104,248);
			okButton.Name = "okButton";
			okButton.Size = new Size(96,32);
			okButton.Text = "OK";
			okButton.Click += new EventHandler(this.OnClickOk);

			// set copyright label
			this.copyrightLabel = new Label() {
				Location = new Point(8, 200),
				Name = "copyrightLabel",
				Size = new System.Drawing.Size(296, 40),
				TextAlign = ContentAlignment.MiddleLeft,
				Text = "(c) " + _builddate.Year + " Example Instruments.",
				Font = labelFont,
			};
#endregion (UI controls)

			// add controls
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.propertyView);
			this.Controls.Add(okButton);
			this.Controls.Add(icon);

			// set dialog props
			this.AcceptButton = okButton;
			this.CancelButton = okButton;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new Size(5,13);
			this.ClientSize = new Size(312,286);
			this.BackColor = SystemColors.Control;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "AboutDialog";
			this.ResumeLayout(false);

			// 
			// set resources
			/////////
			this.UpdateResources();
		}

		/// <summary>
		/// The title label has no text until a caller assigns this property.
		/// </summary>
		public string Title {
			get { return this.titleLabel.Text; }
			set { this.titleLabel.Text = value; }
		}
		public Color TitleColor {
			get { return this.titleLabel.ForeColor; }
			set { this.titleLabel.ForeColor = value; }
		}
		public string Copyright {
			get { return this.copyrightLabel.Text; }
			set { this.copyrightLabel.Text = value; }
		}
		/// <summary>
		/// This is the list view's live item collection, so rows added here appear directly; they
		/// get relabelled by UpdateResources only if they sit at indexes 0 to 5.
		/// </summary>
		public IList PropertyItems {
			get { return this.propertyView.Items; }
		}
		public IDictionary Resources {
			get { return _resources; }
		}

#endregion (Public Interface)

#region Window methods

		protected override void OnVisibleChanged(EventArgs e)
		{
			// fit width (autowidth)
			if (this.Visible) {
				// A width of -1 sizes the first column to its longest item and -2 stretches the
				// last column to fill the view; this is redone on showing because the texts may
				// have changed since construction.
				this.leftHeader.Width = -1;
				this.rightHeader.Width = -2;
			}
			base.OnVisibleChanged (e);
		}
		#endregion (Window methods)

#region IResourceContainer

		/// <summary>
		/// This can be called again after entries in Resources are changed, to relabel the rows and
		/// refit the columns.
		/// </summary>
		public void UpdateResources()
		{
			// initialize resources, if required
			//
			if (_resources.Count < 1) {
				_resources["Assembly"] = "Assembly:";
				_resources["Location"] = "Location:";
				_resources["Version"] = "Version:";
				_resources["BuildDate"] = "Build Date:";
				_resources["Runtime"] = "Runtime Version:";
				_resources["Dependencies"] = "Dependencies:";
			}

			// set dialog content
			//
			if ((propertyView != null) && (propertyView.Items.Count > 0)) {
				propertyView.Items[0].SubItems[0].Text = _resources["Assembly"] as string;
				propertyView.Items[1].SubItems[0].Text = _resources["Location"] as string;
				propertyView.Items[2].SubItems[0].Text = _resources["Version"] as string;
				propertyView.Items[3].SubItems[0].Text = _resources["BuildDate"] as string;
				propertyView.Items[4].SubItems[0].Text = _resources["Runtime"] as string;
				propertyView.Items[5].SubItems[0].Text = _resources["Dependencies"] as string;

				// fit widtrh (autowidth)
				this.leftHeader.Width = -1;
				this.rightHeader.Width = -2;
			}
		}

#endregion (IResourceContainer)

#region Window methods

		/// <summary>
		/// The close is cancelled and the window only hidden, so the instance and its controls stay
		/// usable for the next showing; base handlers still see Cancel set to true.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			Hide();
			base.OnClosing (e);
		}
		private void OnClickOk(object sender, EventArgs e)
		{
			Hide();
		}
		#endregion (window methods)

#region Internal constants

		/// <summary>
		/// Used only to format the build date independently of the current culture.
		/// </summary>
		private System.Globalization.CultureInfo INV = System.Globalization.CultureInfo.InvariantCulture;

#endregion (constants)

#region Private: Controls & resources

		private ListView propertyView;
		private ShadowLabel titleLabel;
		private Label copyrightLabel;
		private ColumnHeader leftHeader;
		private ColumnHeader rightHeader;
		/// <summary>
		/// Maps label keys to display strings; it is created in the constructor before anything
		/// reads it.
		/// </summary>
		private SortedList _resources;
#endregion (controls & resources)
	}
}
