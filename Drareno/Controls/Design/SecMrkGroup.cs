/*
 * Shows a pair of marker combos for the begin and end markers of a section and converts between
 * their marker ids and a SectionMarkers value. It derives from GroupBox directly rather than
 * GroupBase, attaches no validity handlers and defines no ContentValid.
 */
using System.Windows.Forms;
using System.Drawing;

using Drareno.Plotting;

namespace Drareno.Controls.Design
{
	internal class SecMrkGroup : GroupBox
	{
		private MarkerCombo smbBox;
		private MarkerCombo smeBox;

		public SecMrkGroup()
		{
			Label smbLabel = new Label();
			this.smbBox = new MarkerCombo();
			Label smeLabel = new Label();
			this.smeBox = new MarkerCombo();
			// 
			// smbLabel
			// 
			smbLabel.Bounds = new System.Drawing.Rectangle(8, 24, 48, 24);
			smbLabel.Name = smbLabel.Text = "smbLabel";
			smbLabel.Text = "Begin:";
			smbLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// smbBox
			// 
			smbBox.Bounds = new System.Drawing.Rectangle(56, 24, 112, 22);
			// 
			// smeLabel
			// 
			smeLabel.Bounds = new System.Drawing.Rectangle(184, 24, 48, 24);
			smeLabel.Name = smeLabel.Text = "smeLabel";
			smeLabel.Text = "End:";
			smeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// smeBox
			// 
			smeBox.Bounds = new System.Drawing.Rectangle(232, 24, 112, 22);
			// 
			// SecMrkGroup
			// 
			this.Controls.Add(smeLabel);
			this.Controls.Add(this.smbBox);
			this.Controls.Add(smbLabel);
			this.Controls.Add(this.smeBox);

			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TabStop = false;
			this.Location = new System.Drawing.Point(8, 104);
			this.Size = new System.Drawing.Size(360, 56);
			this.Name = "smGroup";
			this.Text = "Section Markers:";
		}

		public SectionMarkers SectionMarkers
		{
			get
			{
				// Each read builds a new SectionMarkers from the two combos' current ids, begin
				// first.
				int idb = this.smbBox.MarkerId;
				int ide = this.smeBox.MarkerId;
				return new SectionMarkers(idb, ide);
			}
			set
			{
				// Begin goes to the left combo and End to the right one; no range check on the ids
				// happens here.
				this.smbBox.MarkerId = value.Begin;
				this.smeBox.MarkerId = value.End;
			}
		}
	}
}
