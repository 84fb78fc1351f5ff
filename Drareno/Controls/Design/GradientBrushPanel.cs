/*
 * Edits a LinearGradientBrush: start and end colors, a wrap mode, and a bounds rectangle plus
 * angle typed into one text field. UpdateBrush reads these back from an existing brush and takes
 * the angle from its transform. StoreBrush builds a new brush from the controls when a color or
 * wrap selection changes or a field is validated. RectBox holds the bounds and angle as floats,
 * writes them as semicolon-separated text, and parses the text back when its validity is read.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Util;
using Drareno.Xml;
using Drareno.Controls;


namespace Drareno.Controls.Design {


internal class GradientBrushPanel : BrushPanel {

  /// <summary>
  /// When the brush is not a LinearGradientBrush the panel is hidden, so it reports valid without
  /// checking its fields.
  /// </summary>
  public override bool ContentValid {
    get {
      return (!Valid || (startCombo.ContentValid &&
        endCombo.ContentValid && rectBox.ContentValid));
    }
  }

  public override bool Valid {
    get {
      return (GradientBrush != null);
    }
  }

  public GradientBrushPanel() {
    Label startColor = new Label();
    startCombo = new ColorCombo();
    Label endLabel = new Label();
    endCombo = new ColorCombo();
    Label wrapLabel = new Label();
    wrapCombo = new MyWrapCombo();
    Label rectLabel = new Label();
    rectBox = new RectBox();

    startColor.Location = new Point(8, 40);
    startColor.Size = new Size(88, 24);
    startColor.Name = "startColor";
    startColor.Text = "Start Color:";
    startColor.TextAlign = ContentAlignment.MiddleLeft;

    startCombo.Location = new Point(96, 40);
    startCombo.Size = new Size(152, 24);
    startCombo.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    startCombo.SelectedIndexChanged +=
      new EventHandler(OnBrushChanged);
    startCombo.Validating +=
      new CancelEventHandler(OnBrushValidating);

    endLabel.Location = new Point(8, 72);
    endLabel.Size = new Size(88, 24);
    endLabel.Name = "endLabel";
    endLabel.Text = "End Color:";
    endLabel.TextAlign = ContentAlignment.MiddleLeft;

    endCombo.Location = new Point(96, 72);
    endCombo.Size = new Size(152, 24);
    endCombo.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    endCombo.SelectedIndexChanged +=
      new EventHandler(OnBrushChanged);
    endCombo.Validating +=
      new CancelEventHandler(OnBrushValidating);
    
    wrapLabel.Location = new Point(8, 104);
    wrapLabel.Size = new Size(88, 24);
    wrapLabel.Name = "wrapLabel";
    wrapLabel.Text = "Wrap Mode:";
    wrapLabel.TextAlign = ContentAlignment.MiddleLeft;

    wrapCombo.Location = new Point(96, 104);
    wrapCombo.Size = new Size(152, 24);
    wrapCombo.SelectedIndexChanged += 
      new EventHandler(OnBrushChanged);

    rectLabel.Location = new Point(8, 136);
    rectLabel.Size = new Size(88, 24);
    rectLabel.Name = "rectLabel";
    rectLabel.Text = "Bounds:";
    rectLabel.TextAlign = ContentAlignment.MiddleLeft;

    rectBox.Location = new Point(96, 136);
    rectBox.Size = new Size(152, 24);
    rectBox.ContentValidChanged += 
      new EventHandler(OnContentValidChanged);
    rectBox.Validating +=
      new CancelEventHandler(OnBrushValidating);

    Controls.Add(startColor);
    Controls.Add(startCombo);
    Controls.Add(endLabel);
    Controls.Add(endCombo);
    Controls.Add(wrapLabel);
    Controls.Add(wrapCombo);
    Controls.Add(rectLabel);
    Controls.Add(rectBox);
  }

  private LinearGradientBrush GradientBrush {
    get {
      return Brush as LinearGradientBrush;
    }
  }
  
  protected override void UpdateBrush() {
    LinearGradientBrush gradientBrush = GradientBrush;
    if (gradientBrush != null) {
      // The angle comes from the first column of the transform: Atan2(M12, M11) gives the rotation
      // in radians, which RAD2DEG converts. For a brush turned a quarter turn, M11 is 0 and M12 is
      // positive, so Atan2 yields π/2.
      float[] el = gradientBrush.Transform.Elements;
      startCombo.Color = gradientBrush.LinearColors[0];
      endCombo.Color = gradientBrush.LinearColors[1];
      wrapCombo.WrapMode = gradientBrush.WrapMode;
      rectBox.Rect = gradientBrush.Rectangle;
      rectBox.Phi = (float)(System.Math.Atan2(el[1], el[0]) * Drareno.Util.Math.RAD2DEG);
    }
  }

  protected override void StoreBrush() {
    // No brush is built while Updating, or while the bounds box reports invalid content.
    if (Updating == false && rectBox.ContentValid) {
      LinearGradientBrush lgb = new LinearGradientBrush(rectBox.Rect,
        startCombo.Color, endCombo.Color, rectBox.Phi);
      lgb.WrapMode = wrapCombo.WrapMode;
      // Assigning Brush re-enters the setter, which reloads the controls under Updating and raises
      // BrushChanged.
      Brush = lgb;
    }
  }

  protected override void Dispose(bool disposing) {
    // A new delegate for the same method and target compares equal to the one attached in the
    // constructor, so this detaches it.
    startCombo.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    endCombo.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    rectBox.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    
    base.Dispose (disposing);
  }

  private ColorCombo startCombo;
  private ColorCombo endCombo;
  private WrapModeCombo wrapCombo;
  private RectBox rectBox;

  /// <summary>
  /// Offers only the four tiling modes and leaves out WrapMode.Clamp, which LinearGradientBrush
  /// does not accept as its wrap mode.
  /// </summary>
  private class MyWrapCombo : WrapModeCombo {
    internal MyWrapCombo() {
      Items.Clear();
      Items.Add(WrapMode.Tile);
      Items.Add(WrapMode.TileFlipX);
      Items.Add(WrapMode.TileFlipXY);
      Items.Add(WrapMode.TileFlipY);
    }
  }
  
  /// <summary>
  /// The text form is x;y;w;h, with ;phi appended when the angle is not zero. The fields hold the
  /// last values set or parsed, and the Rect and Phi getters read them without parsing the text.
  /// </summary>
  private class RectBox : MagicTextBox {

    private float _x;
    private float _y;
    private float _w;
    private float _h;
    private float _phi;

    /// <summary>
    /// Each setter reformats the text, so the box starts with four zero values and no angle.
    /// </summary>
    public RectBox() {
      Phi = 0;
      Rect = RectangleF.Empty;
    }

    public RectangleF Rect {
      get {
        return new RectangleF(_x, _y, _w, _h);
      }
      set {
        _x = value.X;
        _y = value.Y;
        _w = value.Width;
        _h = value.Height;
        FormatText();
      }
    }

    public float Phi {
      get {
        return _phi;
      }
      set {
        _phi = Drareno.Drawing.RectF.NormAngle(value);
        FormatText();
      }
    }
          
    /// <summary>
    /// Reading validity first re-parses the text into the fields, so this is what brings typed text
    /// into Rect and Phi. Width and height must be above zero, and a NaN in any field makes the box
    /// invalid.
    /// </summary>
    protected override bool Valid {
      get {
        ParseText();
        return
          !Single.IsNaN(_x) &&
          !Single.IsNaN(_y) &&
          (!Single.IsNaN(_w) && _w > 0) &&
          (!Single.IsNaN(_h) && _h > 0) &&
          !Single.IsNaN(_phi);
      }
    }

    private void ParseText() {
      string s = Text;
      // Empty text leaves the fields as they were. Otherwise every field is reset first, so a
      // field count outside 2 to 5 leaves width, height and angle NaN and the box invalid.
      if (s.Length > 0) {
        _x = 0;
        _y = 0;
        _w = Single.NaN;
        _h = Single.NaN;
        _phi = Single.NaN;
        String[] items = s.Split(';');
        // Fields map by count: 2 is w;h, 3 is w;h;phi, 4 is x;y;w;h, 5 is x;y;w;h;phi. Omitted x
        // and y stay 0 and an omitted angle is 0. For example, "100;50;45" gives a 100 by 50
        // rectangle at the origin, turned 45 degrees.
        if (items.Length == 2) {
          _w = Strings.ParseFloat(items[0]);
          _h = Strings.ParseFloat(items[1]);
          _phi = 0;
        } else if (items.Length == 3) {
          _w = Strings.ParseFloat(items[0]);
          _h = Strings.ParseFloat(items[1]);
          _phi = Strings.ParseFloat(items[2]);
        } else if (items.Length == 4) {
          _x = Strings.ParseFloat(items[0]);
          _y = Strings.ParseFloat(items[1]);
          _w = Strings.ParseFloat(items[2]);
          _h = Strings.ParseFloat(items[3]);
          _phi = 0;
        } else if (items.Length == 5) {
          _x = Strings.ParseFloat(items[0]);
          _y = Strings.ParseFloat(items[1]);
          _w = Strings.ParseFloat(items[2]);
          _h = Strings.ParseFloat(items[3]);
          _phi = Strings.ParseFloat(items[4]);
        }
      }
    }

    private void FormatText() {
      System.Text.StringBuilder strb = new System.Text.StringBuilder();
      strb.Append(XmlUtil.FromFloat(_x));
      strb.Append(';');
      strb.Append(XmlUtil.FromFloat(_y));
      strb.Append(';');
      strb.Append(XmlUtil.FromFloat(_w));
      strb.Append(';');
      strb.Append(XmlUtil.FromFloat(_h));
      // A zero angle is left off, giving the four-field form, which ParseText reads back with
      // angle 0.
      if (_phi != 0) {
        strb.Append(';');
        strb.Append(XmlUtil.FromFloat(_phi));
      }
      Text = strb.ToString();
    }
  }
}


}
