/*
 * Edits a SolidBrush through a single color combo. UpdateBrush shows the brush's color, and a
 * selection change or validation of the combo builds a new SolidBrush from it through StoreBrush.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Controls;


namespace Drareno.Controls.Design {


internal class SolidBrushPanel : BrushPanel {

  public override bool ContentValid {
    get {
      // A hidden panel, whose brush is not a SolidBrush, counts as valid whatever the combo holds.
      return (!Valid || colorCombo.ContentValid);
    }
  }

  public override bool Valid {
    get {
      return (SolidBrush != null);
    }
  }

  public SolidBrushPanel() {
    Label colorLabel = new Label();
    colorCombo = new ColorCombo();
    colorLabel.Location = new Point(8, 40);
    colorLabel.Size = new Size(88, 24);
    colorLabel.Name = "colorLabel";
    colorLabel.Text = "Color:";
    colorLabel.TextAlign = ContentAlignment.MiddleLeft;

    colorCombo.Location = new Point(96, 40);
    colorCombo.Size = new Size(152, 24);
    colorCombo.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    colorCombo.SelectedIndexChanged += 
      new EventHandler(OnBrushChanged);
    colorCombo.Validating += 
      new CancelEventHandler(OnBrushValidating);

    Controls.Add(colorLabel);
    Controls.Add(colorCombo);
  }

  private SolidBrush SolidBrush {
    get {
      return Brush as SolidBrush;
    }
  }

  protected override void UpdateBrush() {
    SolidBrush solidBrush = SolidBrush;
    if (solidBrush != null)
      colorCombo.Color = solidBrush.Color;
  }

  protected override void StoreBrush() {
    // Assigning Brush re-enters the setter, which runs UpdateBrush under Updating and raises
    // BrushChanged. The combo's change events during that reload come back here, and this guard is
    // what stops the loop.
    if (Updating == false)
      Brush = new SolidBrush(colorCombo.Color);
  }

  protected override void Dispose(bool disposing) {
    colorCombo.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    base.Dispose (disposing);
  }

  private ColorCombo colorCombo;

}


}
