/*
 * Shows alignment and item-orientation combo boxes in a group. It exposes their selections as the
 * Align and ItemOrient properties, which read and write the combos directly with no validation or
 * event wiring.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls.Design {
internal class LayoutGroup: GroupBase
	{
	AlignCombo alignCombo;
	ItemOrientCombo orientCombo;

	public LayoutGroup()
	{
		Label alignLabel = new Label();
		alignCombo = new AlignCombo();
		Label orientLabel = new Label();
		orientCombo = new ItemOrientCombo();

		// 
		// alignLabel
		// 
		alignLabel.Location = new System.Drawing.Point(8, 24);
		alignLabel.Size = new System.Drawing.Size(80, 24);
		alignLabel.Name = "alignLabel";
		alignLabel.Text = "Alignment:";
		alignLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// alignCombo
		// 
		alignCombo.Location = new System.Drawing.Point(88, 24);
		alignCombo.Size = new System.Drawing.Size(144, 24);
		alignCombo.Text = "Align";
		// 
		// orientLabel
		// 
		orientLabel.Location = new System.Drawing.Point(240, 24);
		orientLabel.Size = new System.Drawing.Size(88, 24);
		orientLabel.Name = "orientLabel";
		orientLabel.Text = "Orientation:";
		orientLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// orientCombo
		// 
		orientCombo.Location = new System.Drawing.Point(328, 24);
		orientCombo.Size = new System.Drawing.Size(120, 24);
		orientCombo.Text = "Orientation";
		// 
		// panel
		// 
		Controls.Add(alignLabel);
		Controls.Add(alignCombo);
		Controls.Add(orientLabel);
		Controls.Add(orientCombo);				
		// The border group sits at y 8 with height 88 and so ends at 96. Placing this group at y
		// 104 leaves an 8-pixel gap when both share a parent.
		Location = new System.Drawing.Point(8, 104);
		Size = new System.Drawing.Size(456, 56);
		Name = "layoutGroup";
		this.Text = "Layout:";
	}
	public Drareno.Drawing.Align Align {
		get {
			return alignCombo.Align;
		}
		set {
			alignCombo.Align= value;
		}
	}
	public Drareno.Collections.ItemOrient ItemOrient {
		get {
			return orientCombo.ItemOrient;
		}
		set {
			orientCombo.ItemOrient= value;
		}
	}
		/// <summary>
		/// Unconditionally true. Neither combo is subscribed to ContentValidChanged here, so this
		/// class has no handlers to detach and no Dispose override.
		/// </summary>
		public override bool ContentValid {
			get {
				return true;
			}
		}
}
} // namespace Drareno.Controls.Design
