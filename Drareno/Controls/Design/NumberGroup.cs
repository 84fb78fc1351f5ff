/*
 * Edits number format settings through a style combo, a digit-count box and a trailing-zeroes
 * check box. FractDigits packs the digit count and the check box into one signed integer, and
 * shows NumberFormat.UnusedFractDigits as the text "None". ContentValid depends only on the digits
 * box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Drawing;

namespace Drareno.Controls.Design {
internal class NumberGroup: GroupBase {
	NumStyleCombo styleCombo;
	MagicTextBox digitsBox;
	class DigitsBox: MagicTextBox {
		/// <summary>
		/// Accepts "None" or a non-negative integer. Negative entries are rejected because
		/// FractDigits carries the sign in trailCheck instead.
		/// </summary>
		override protected bool Valid {
			get {
				return Text == "None"
					? true
					: Integer >= 0;
			}
		}
		/// <summary>
		/// Typing the UnusedFractDigits number itself is rewritten to "None", so the FractDigits
		/// getter returns that value through its "None" branch.
		/// </summary>
		override protected void OnValidating(CancelEventArgs e) {
			if (Text != "None"
				&& Integer == NumberFormat.UnusedFractDigits)
				Text = "None";
			base.OnValidating( e );
		}
	}
	CheckBox trailCheck;

	public NumberGroup() {
		Label styleLabel= new Label();
		styleCombo= new NumStyleCombo();
		Label digitsLabel= new Label();
		digitsBox= new DigitsBox();
		trailCheck= new CheckBox();
		// 
		// styleLabel
		// 
		styleLabel.Location = new System.Drawing.Point(8, 24);
		styleLabel.Size = new System.Drawing.Size(64, 24);
		styleLabel.Name = "styleLabel";
		styleLabel.Text = "Style:";
		styleLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// styleCombo
		// 
		styleCombo.Location = new System.Drawing.Point(72, 24);
		styleCombo.Size = new System.Drawing.Size(120, 24);
		styleCombo.Text = "Number Style";
		// 
		// digitsLabel
		// 
		digitsLabel.Location = new System.Drawing.Point(200, 24);
		digitsLabel.Size = new System.Drawing.Size(56, 24);
		digitsLabel.Name = "digitsLabel";
		digitsLabel.Text = "Digits:";
		digitsLabel.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// digitsBox
		// 
		digitsBox.Location = new System.Drawing.Point(256, 24);
		digitsBox.Size = new System.Drawing.Size(48, 22);
		digitsBox.Text = "3";
		digitsBox.TextAlign = HorizontalAlignment.Right;		
		// 
		// trailCheck
		// 
		trailCheck.Location = new System.Drawing.Point(328, 24);
		trailCheck.Size = new System.Drawing.Size(120, 24);
		trailCheck.Name = "trailCheck";
		trailCheck.Text = "Trailing Zeroes";
		trailCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		trailCheck.AutoCheck = true;
		// 
		// this
		// 
		Controls.Add(styleLabel);
		Controls.Add(styleCombo);
		Controls.Add(digitsLabel);
		Controls.Add(digitsBox);
		Controls.Add(trailCheck);
		Location = new System.Drawing.Point(8, 264);
		Size = new System.Drawing.Size(456, 56);
		Name = "numberGroup";
		this.Text = "Number Format:";
	}
	public NumberStyle NumberStyle {
		get {
			return styleCombo.NumberStyle;
		}
		set {
			styleCombo.NumberStyle = value;
		}
	}
	/// <summary>
	/// Example: 3 digits with trailCheck checked reads as -3, and unchecked reads as 3. Writing -2
	/// sets the box to 2 and checks trailCheck. Zero reads as 0 whatever the check state, since -0
	/// is 0.
	/// </summary>
	public int FractDigits {
		get {
			return digitsBox.Text == "None"
				? NumberFormat.UnusedFractDigits
				: trailCheck.Checked
					? - digitsBox.Integer
					: digitsBox.Integer;
		}
		set {
			if (value != NumberFormat.UnusedFractDigits) {
				digitsBox.Integer = Math.Abs(value);
				trailCheck.Checked = value<0;
			} else {
				// trailCheck keeps its previous state when the value is UnusedFractDigits.
				digitsBox.Text = "None";
			}
		}
	}
	public override bool ContentValid {
		get {
			return digitsBox.ContentValid;
		}
	}
	protected override void Dispose(bool disposing) {
		digitsBox.ContentValidChanged -=
			new System.EventHandler(OnContentValidChanged);
		base.Dispose (disposing);
	}
}
} // namespace Drareno.Controls.Design
