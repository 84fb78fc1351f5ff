/*
 * Edits text format settings through a font selector, a text-style combo and a color combo, each
 * exposed by a property that reads and writes the control directly. The font selector and the
 * color combo report validity changes to the inherited OnContentValidChanged, and ContentValid
 * combines just those two. The style combo takes part in neither. Dispose detaches the two
 * handlers before base disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Drawing;


namespace Drareno.Controls.Design {
internal class TextGroup: GroupBase
	{
	FontSelector fontSelector;
	ColorCombo colorCombo;
	TextStyleCombo styleCombo;

	public TextGroup()
	{
		Label fontLabel = new Label();
		fontSelector = new FontSelector();
		Label styleLabel = new Label();
		styleCombo = new TextStyleCombo();
		Label colorLabel = new Label();
		colorCombo = new ColorCombo();

		// 
		// fontLabel
		// 
		fontLabel.Location = new System.Drawing.Point(8, 24);
		fontLabel.Size = new System.Drawing.Size(64, 24);
		fontLabel.Name = "fontLabel";
		fontLabel.Text = "Font:";
		fontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// fontSelector
		// 
		fontSelector.Location = new System.Drawing.Point(72, 24);
		fontSelector.NameComboWidth= 160;
		fontSelector.Insets= 24;
		fontSelector.ContentValidChanged +=
			new System.EventHandler(this.OnContentValidChanged);
		// 
		// styleLabel
		// 
		styleLabel.Location = new System.Drawing.Point(8, 56);
		styleLabel.Size = new System.Drawing.Size(64, 24);
		styleLabel.Name = "styleLabel";
		styleLabel.Text = "Style:";
		styleLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// styleCombo
		// 
		styleCombo.Location = new System.Drawing.Point(72, 56);
		styleCombo.Size = new System.Drawing.Size(120, 24);
		styleCombo.Text = "Text Style";
		// 
		// colorLabel
		// 
		colorLabel.Location = new System.Drawing.Point(200, 56);
		colorLabel.Size = new System.Drawing.Size(56, 24);
		colorLabel.Name = "colorLabel";
		colorLabel.Text = "Color:";
		colorLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// colorCombo
		// 
		colorCombo.Location = new System.Drawing.Point(256, 56);
		colorCombo.Size = new System.Drawing.Size(120, 24);
		colorCombo.Text = "Text Color";
		colorCombo.ContentValidChanged +=
			new System.EventHandler(OnContentValidChanged);
		// 
		// panel
		// 
		Controls.Add(fontLabel);
		Controls.Add(fontSelector);
		Controls.Add(styleLabel);
		Controls.Add(styleCombo);
		Controls.Add(colorLabel);
		Controls.Add(colorCombo);
		// The layout group ends at 104 + 56 = 160, so y 168 leaves an 8-pixel gap below it when
		// both share a parent.
		Location = new System.Drawing.Point(8, 168);
		Size = new System.Drawing.Size(456, 88);
		Name = "textGroup";
		this.Text = "Text Format:";
	}
	public Font SelectedFont {
		get {
			return fontSelector.SelectedFont;
		}
		set {
			fontSelector.SelectedFont = value;
		}
	}
	public Color TextColor {
		get {
			return colorCombo.Color;
		}
		set {
			colorCombo.Color= value;
		}
	}
	public Drareno.Drawing.TextStyle TextStyle {
		get {
			return styleCombo.TextStyle;
		}
		set {
			styleCombo.TextStyle= value;
		}
	}
	/// <summary>
	/// The style combo is not consulted, so its selection never makes the group invalid.
	/// </summary>
	public override bool ContentValid {
		get {
			return fontSelector.ContentValid
				&& colorCombo.ContentValid;
		}
	}
    /// <summary>
    /// Each newly created delegate matches the constructor's subscription because delegates compare
    /// equal by target and method.
    /// </summary>
    protected override void Dispose( bool disposing ) {
		fontSelector.ContentValidChanged -=
			new System.EventHandler(OnContentValidChanged);
		colorCombo.ContentValidChanged -=
			new System.EventHandler(OnContentValidChanged);
		base.Dispose(disposing);
	}
}
} // namespace Drareno.Controls.Design
