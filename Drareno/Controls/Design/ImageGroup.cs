/*
 * Edits image format settings through an alignment combo and a scale text box, in which the text
 * "None" stands for no scale. ImageScale maps "None" to and from NaN. The nested ScaleBox accepts
 * "None" and rewrites the text to "None" when it holds no number. ContentValid depends only on the
 * scale box, whose ContentValidChanged handler is wired in the constructor and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Drareno.Controls.Design {
internal class ImageGroup: GroupBase {
	ImageAlignCombo alignCombo;
	Drareno.Controls.MagicTextBox scaleBox;
	class ScaleBox: MagicTextBox {
		/// <summary>
		/// Accepts "None" or a number of at least zero. A NaN Number fails the &gt;= 0 test, so
		/// such text counts as invalid until OnValidating replaces it.
		/// </summary>
		override protected bool Valid {
			get {
				return Text == "None"
					? true
					: Number >= 0;
			}
		}
		/// <summary>
		/// When the text is not "None" but Number reports NaN, the text becomes "None" before base
		/// validation runs, and it then passes Valid.
		/// </summary>
		override protected void OnValidating(CancelEventArgs e) {
			if (Text != "None" && Double.IsNaN(this.Number))
				Text = "None";
			base.OnValidating (e);
		}
	}
	public ImageGroup() {
		System.Windows.Forms.Label alignLabel= new System.Windows.Forms.Label();
		alignCombo= new ImageAlignCombo();
		System.Windows.Forms.Label scaleLabel= new System.Windows.Forms.Label();
		// The field is typed MagicTextBox but holds a ScaleBox, so the overridden Valid and
		// OnValidating apply to it.
		scaleBox= new ScaleBox();
		// 
		// alignLabel
		// 
		alignLabel.Location = new System.Drawing.Point(8, 24);
		alignLabel.Size = new System.Drawing.Size(64, 24);
		alignLabel.Name = "alignLabel";
		alignLabel.Text = "Style:";
		alignLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// alignCombo
		// 
		alignCombo.Location = new System.Drawing.Point(72, 24);
		alignCombo.Size = new System.Drawing.Size(120, 24);		
		// 
		// scaleLabel
		// 
		scaleLabel.Location = new System.Drawing.Point(200, 24);
		scaleLabel.Size = new System.Drawing.Size(56, 24);
		scaleLabel.Name = "scaleLabel";
		scaleLabel.Text = "Scale:";
		scaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// scaleBox
		// 
		scaleBox.Location = new System.Drawing.Point(256, 24);
		scaleBox.Size = new System.Drawing.Size(48, 22);
		scaleBox.Text = "1.0";
		scaleBox.TextAlign = HorizontalAlignment.Right;
		scaleBox.Domain= TextBoxDomain.NonNegRealNumber;
		scaleBox.ContentValidChanged +=
			new System.EventHandler(this.OnContentValidChanged);
		// 
		// this
		// 
		Controls.Add(alignLabel);
		Controls.Add(alignCombo);
		Controls.Add(scaleLabel);
		Controls.Add(scaleBox);
		Location = new System.Drawing.Point(8, 328);		
		Size = new System.Drawing.Size(456, 56);
		Name = "imageGroup";
		this.Text = "Image Format:";
	}
	public Drareno.Drawing.ImageAlign ImageAlign {
		get {
			return alignCombo.ImageAlign;
		}
		set {
			alignCombo.ImageAlign = value;
		}
	}
	/// <summary>
	/// Example: setting NaN stores "None", and reading then returns NaN. Setting 1.5 stores it in
	/// Number, and reading casts it back to float 1.5.
	/// </summary>
	public float ImageScale {
		get {
			return scaleBox.Text == "None"
				? Single.NaN
				: (float) scaleBox.Number;
		}
		set {
			if (Single.IsNaN(value))
				scaleBox.Text = "None";
			else
				scaleBox.Number = value;
		}
	}
	public override bool ContentValid {
		get {
			return scaleBox.ContentValid;
		}
	}
	protected override void Dispose( bool disposing) {
		scaleBox.ContentValidChanged -=
			new System.EventHandler(OnContentValidChanged);
		base.Dispose (disposing);
	}
}
} // namespace Drareno.Controls.Design
