/*
 * Builds a group of draw-attribute editors: combos for the horizontal and vertical border pens, a
 * brush combo, and a button that opens a ColorTableDialog supplied by the caller. The properties
 * read and write the combos directly. The color table lives in a field that the dialog replaces
 * only when it closes with OK. Validity changes from all three combos go to the inherited
 * OnContentValidChanged, and ContentValid combines them. Dispose detaches those handlers before
 * base disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls.Design {
internal class BorderGroup: GroupBase {

	/// <summary>
	/// Starts null, so the first button click hands the dialog null unless ColorTable was assigned
	/// beforehand.
	/// </summary>
	Drareno.Drawing.ColorTable _table;
	/// <summary>
	/// The dialog comes from the caller and is reused on every click; nothing in this group creates
	/// or disposes it.
	/// </summary>
	ColorTableDialog _dialog;
	PenCombo horPenCombo;
	PenCombo vertPenCombo;
	BrushCombo brushCombo;

	public BorderGroup(ColorTableDialog dialog) {
		_table= null;
		_dialog= dialog;

		Label horPenLabel= new Label();
		horPenCombo= new PenCombo();
		Label vertPenLabel= new Label();
		vertPenCombo= new PenCombo();	
		Label brushLabel= new Label();
		brushCombo= new BrushCombo();
		Label colTblLabel= new Label();
		Button colTblComboButton= new Button();
		
		// 
		// horPenLabel
		// 
		horPenLabel.Location = new System.Drawing.Point(8, 24);
		horPenLabel.Size = new System.Drawing.Size(80, 24);
		horPenLabel.Name = "horPenLabel";
		horPenLabel.Text = "Horizontal:";
		horPenLabel.TextAlign = ContentAlignment.MiddleLeft;			
		// 
		// horPenCombo
		// 
		horPenCombo.Location = new System.Drawing.Point(88, 24);
		horPenCombo.Size = new System.Drawing.Size(144, 24);
		horPenCombo.ContentValidChanged+= new System.EventHandler(
			this.OnContentValidChanged);
		// Stays disabled until HorBorderPen is assigned, because that setter is the only place
		// here that enables it. VertBorderPen enables its combo the same way.
		horPenCombo.Enabled = false;
		// 
		// vertPenLabel
		// 
		vertPenLabel.Location = new System.Drawing.Point(240, 24);
		vertPenLabel.Size = new System.Drawing.Size(64, 24);
		vertPenLabel.Name = "vertPenLabel";
		vertPenLabel.Text = "Vertical:";
		vertPenLabel.TextAlign = ContentAlignment.MiddleLeft;		
		// 
		// vertPenCombo
		// 
		vertPenCombo.Location = new System.Drawing.Point(304, 24);
		vertPenCombo.Size = new System.Drawing.Size(144, 24);
		vertPenCombo.ContentValidChanged+= new System.EventHandler(
			this.OnContentValidChanged);
		vertPenCombo.Enabled = false;
		// 
		// brushLabel
		// 
		brushLabel.Location = new System.Drawing.Point(8, 56);
		brushLabel.Size = new System.Drawing.Size(80, 24);
		brushLabel.Name = "brushLabel";
		brushLabel.Text = "Brush:";
		brushLabel.TextAlign = ContentAlignment.MiddleLeft;		
		// 
		// brushCombo
		// 
		brushCombo.Location = new System.Drawing.Point(88, 56);
		brushCombo.Size = new System.Drawing.Size(144, 24);
		// Unlike the pen combos, the brush combo is never disabled here, and setting Brush leaves
		// its enabled state alone.
		brushCombo.ContentValidChanged+= new System.EventHandler(
			this.OnContentValidChanged);
		// 
		// colTblLabel
		// 
		colTblLabel.Location = new System.Drawing.Point(240, 56);
		colTblLabel.Size = new System.Drawing.Size(88, 24);
		colTblLabel.Name = "colTblLabel";
		colTblLabel.Text = "Color Table:";
		colTblLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// colTblComboButton
		// 
		colTblComboButton.Location = new System.Drawing.Point(328, 56);
		colTblComboButton.Size = new System.Drawing.Size(32, 24);
		colTblComboButton.Text = "...";
		colTblComboButton.FlatStyle = FlatStyle.Flat;
		colTblComboButton.Click += new System.EventHandler(OnClickColorTable);
		// 
		// borders
		// 
		Controls.Add(horPenLabel);
		Controls.Add(horPenCombo);
		Controls.Add(vertPenLabel);
		Controls.Add(vertPenCombo);
		Controls.Add(brushLabel);
		Controls.Add(brushCombo);
		Controls.Add(colTblLabel);
		Controls.Add(colTblComboButton);
		Location = new System.Drawing.Point(8, 8);
		Size = new System.Drawing.Size(456, 88);
		Name = "borderGroup";
		this.Text = "Draw Attributes:";
	}
	public Pen HorBorderPen {
		get {
			return horPenCombo.Pen;
		}
		set {
			horPenCombo.Pen= value;
			horPenCombo.Enabled= true;
		}
	}
	public Pen VertBorderPen {
		get {
			return vertPenCombo.Pen;
		}
		set {
			vertPenCombo.Pen= value;
			vertPenCombo.Enabled= true;
		}
    }
	public Brush Brush {
		get {
			return brushCombo.Brush;
		}
		set {
			brushCombo.Brush= value;
		}
	}
	public Drareno.Drawing.ColorTable ColorTable {
		get {
			return _table;
		}
		set {
			_table= value;
		}
	}
	/// <summary>
	/// True only when all three combos report valid content; &amp;&amp; stops evaluating at the
	/// first invalid one.
	/// </summary>
	public override bool ContentValid {
		get {
			return horPenCombo.ContentValid
				&& vertPenCombo.ContentValid
				&& brushCombo.ContentValid;
		}
	}
    /// <summary>
    /// Each removal passes a newly created delegate. It still detaches the constructor's
    /// subscription because delegates compare equal by target and method.
    /// </summary>
    protected override void Dispose(bool disposing) {
		horPenCombo.ContentValidChanged -= new System.EventHandler(
			this.OnContentValidChanged);
		vertPenCombo.ContentValidChanged -= new System.EventHandler(
			this.OnContentValidChanged);
		brushCombo.ContentValidChanged -= new System.EventHandler(
			this.OnContentValidChanged);
		base.Dispose(disposing);
	}
	/// <summary>
	/// Seeds the dialog with the current table and shows it modally. Only an OK result copies the
	/// dialog's table back, so Cancel or closing the window leaves _table unchanged.
	/// </summary>
	void OnClickColorTable(object sender, System.EventArgs e) {
		
		_dialog.ColorTable = _table;
		DialogResult res= _dialog.ShowDialog();
		if (res == DialogResult.OK) {
			_table = _dialog.ColorTable;
		}
	}
}
} // namespace Drareno.Controls.Design
