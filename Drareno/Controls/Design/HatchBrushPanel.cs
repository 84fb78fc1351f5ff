/*
 * Edits a HatchBrush through foreground and background color combos and a hatch-style combo.
 * UpdateBrush copies an existing hatch brush into the controls. A selection change in any combo,
 * or validation of a color combo, rebuilds a new brush from all three through StoreBrush.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Controls;


namespace Drareno.Controls.Design {


internal class HatchBrushPanel : BrushPanel {

  /// <summary>
  /// A hidden panel, whose brush is not a HatchBrush, counts as valid; the style combo is not part
  /// of this check.
  /// </summary>
  public override bool ContentValid {
    get {
      return (!Valid || (foreCombo.ContentValid &&
        backCombo.ContentValid));
    }
  }

  public override bool Valid {
    get {
      // Through the Brush setter, this decides visibility: the panel shows only while the brush is
      // a HatchBrush.
      return (HatchBrush != null);
    }
  }
  
  public HatchBrushPanel() {
    Label foreLabel = new Label();
    foreCombo = new ColorCombo();
    Label backLabel = new Label();
    backCombo = new ColorCombo();
    Label hatchLabel = new Label();
    hatchCombo = new HatchStyleCombo();

    foreLabel.Location = new Point(8, 40);
    foreLabel.Size = new Size(88, 24);
    foreLabel.Name = "foreLabel";
    foreLabel.Text = "Foreground:";
    foreLabel.TextAlign = ContentAlignment.MiddleLeft;

    foreCombo.Location = new Point(96, 40);
    foreCombo.Size = new Size(152, 24);
    foreCombo.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    foreCombo.SelectedIndexChanged +=
      new EventHandler(OnBrushChanged);
    foreCombo.Validating +=
      new CancelEventHandler(OnBrushValidating);

    backLabel.Location = new Point(8, 72);
    backLabel.Size = new Size(88, 24);
    backLabel.Name = "backLabel";
    backLabel.Text = "Background:";
    backLabel.TextAlign = ContentAlignment.MiddleLeft;

    backCombo.Location = new Point(96, 72);
    backCombo.Size = new Size(152, 24);
    backCombo.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    backCombo.SelectedIndexChanged +=
      new EventHandler(OnBrushChanged);
    backCombo.Validating +=
      new CancelEventHandler(OnBrushValidating);

    hatchLabel.Location = new Point(8, 104);
    hatchLabel.Size = new Size(88, 24);
    hatchLabel.Name = "hatchCombo";
    hatchLabel.Text = "Hatch Style:";
    hatchLabel.TextAlign = ContentAlignment.MiddleLeft;

    hatchCombo.Location = new Point(96, 104);
    hatchCombo.Size = new Size(152, 24);
    // The style combo drives rebuilding only through its selection; it has no Validating or
    // ContentValidChanged hook.
    hatchCombo.SelectedIndexChanged +=
      new EventHandler(OnBrushChanged);
    
    Controls.Add(foreLabel);
    Controls.Add(foreCombo);
    Controls.Add(backLabel);
    Controls.Add(backCombo);
    Controls.Add(hatchLabel);
    Controls.Add(hatchCombo);
  }

  private HatchBrush HatchBrush {
    get {
      return Brush as HatchBrush;
    }
  }

  /// <summary>
  /// A brush of another type leaves the controls untouched, so they keep whatever they last showed.
  /// </summary>
  protected override void UpdateBrush() {
    HatchBrush hatchBrush = HatchBrush;
    if (hatchBrush != null) {
      foreCombo.Color = hatchBrush.ForegroundColor;
      backCombo.Color = hatchBrush.BackgroundColor;
      hatchCombo.HatchStyle = hatchBrush.HatchStyle;
    }
  }

  protected override void StoreBrush() {
    // Outside Updating, each call replaces Brush with a new HatchBrush, with no validity check.
    // That assignment re-enters the setter, reloads the controls and raises BrushChanged.
    if (Updating == false)
      Brush = new HatchBrush(hatchCombo.HatchStyle,
        foreCombo.Color, backCombo.Color);
  }

  protected override void Dispose(bool disposing) {
    foreCombo.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    backCombo.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    
    base.Dispose (disposing);
  }

  private ColorCombo foreCombo;
  private ColorCombo backCombo;
  private HatchStyleCombo hatchCombo;
  
}
 

}
