/*
 * Base for panels that each edit one kind of brush. Setting Brush loads it into the subclass's
 * controls through UpdateBrush, and shows the panel only when Valid accepts the brush. Edits in
 * those controls reach StoreBrush through OnBrushChanged or OnBrushValidating. StoreBrush builds a
 * fresh brush and assigns it back to Brush, which raises BrushChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Services.Drawing;


namespace Drareno.Controls.Design {
internal abstract class BrushPanel : PanelBase {

  abstract public bool Valid { get; }

  public BrushPanel() {
    Label typeLabel = new Label();
    typeBox = new MagicTextBox();
    typeLabel.Location = new Point(8, 8);
    typeLabel.Size = new Size(88, 24);
    typeLabel.Name = "typeLabel";
    typeLabel.Text = "Type:";
    typeLabel.TextAlign = ContentAlignment.MiddleLeft;
    
    typeBox.BackColor = SystemColors.Window;
    typeBox.Location = new Point(96, 8);
    typeBox.Size = new Size(152, 22);
    typeBox.ReadOnly = true;
    typeBox.TabStop = false;
    typeBox.Text = "";
    typeBox.TextAlign = HorizontalAlignment.Left;

    Controls.Add(typeLabel);
    Controls.Add(typeBox);
    
    this.Dock = DockStyle.Fill;
    Visible = false;
  }

  public event EventHandler BrushChanged;

  public Brush Brush {
    get {
      return _brush;
    }
    set {
      _brush = value;
      typeBox.Text = (_brush != null)? _brush.GetType().Name : "<null>";
      // The flag stays set while UpdateBrush fills the controls. The change events those controls
      // fire then make StoreBrush do nothing, instead of building a brush and re-entering this
      // setter.
      _updating = true;
      UpdateBrush();
      _updating = false;
      Visible = Valid;
      if (BrushChanged != null)
        BrushChanged(this, EventArgs.Empty);
    }
  }

  protected bool Updating {
    get {
      return _updating;
    }
  }

  protected void OnBrushChanged(object sender, EventArgs e) {
    StoreBrush();
  }

  protected void OnBrushValidating(object sender, CancelEventArgs e) {
    StoreBrush();
  }

  abstract protected void UpdateBrush();
  abstract protected void StoreBrush();

  private Brush _brush;
  private bool _updating;
  private MagicTextBox typeBox;

}


}
