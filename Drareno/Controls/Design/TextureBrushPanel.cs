/*
 * Edits a TextureBrush: an image chosen by name, a wrap mode and a uniform scale. UpdateBrush maps
 * the brush's image back to a name through the shared image service and reads the scale from its
 * transform. StoreBrush builds a new brush from the whole selected image, then scales it. Image
 * and wrap-mode changes rebuild at once, while the scale box rebuilds when it is validated.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Services.Drawing;


namespace Drareno.Controls.Design {


internal class TextureBrushPanel : BrushPanel {

  public override bool ContentValid {
    get {
      // A hidden panel, whose brush is not a TextureBrush, counts as valid; the wrap combo is not
      // checked.
      return (!Valid || (scaleBox.ContentValid &&
        imSelector.ContentValid));
    }
  }

  public override bool Valid {
    get {
      return (TextureBrush != null);
    }
  }

  public TextureBrushPanel() {
    Label imNameLabel = new Label();
    imSelector = new ImageSelector();
    Label wrapLabel = new Label();
    wrapCombo = new WrapModeCombo();
    Label scaleLabel = new Label();
    scaleBox = new MagicTextBox();

    imNameLabel.Location = new Point(8, 40);
    imNameLabel.Size = new Size(88, 24);
    imNameLabel.Name = "imNameLabel";
    imNameLabel.Text = "Image:";
    imNameLabel.TextAlign = ContentAlignment.MiddleLeft;

    imSelector.Location = new Point(96, 40);
    imSelector.NameComboWidth = 112;
    imSelector.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    imSelector.ImageChanged += 
      new EventHandler(OnBrushChanged);
    
    wrapLabel.Location = new Point(8, 72);
    wrapLabel.Size = new Size(88, 24);
    wrapLabel.Name = "wrapLabel";
    wrapLabel.Text = "Wrap Mode:";
    wrapLabel.TextAlign = ContentAlignment.MiddleLeft;

    wrapCombo.Location = new Point(96, 72);
    wrapCombo.Size = new Size(152, 24);
    wrapCombo.SelectedIndexChanged += 
      new EventHandler(OnBrushChanged);


    scaleLabel.Location = new Point(8, 104);
    scaleLabel.Size = new Size(88, 24);
    scaleLabel.Name = "scaleLabel";
    scaleLabel.Text = "Scale:";
    scaleLabel.TextAlign = ContentAlignment.MiddleLeft;
    
    scaleBox.Location = new Point(96, 104);
    scaleBox.Size = new Size(56, 22);
    scaleBox.Domain = TextBoxDomain.Number;
    scaleBox.Number = 1;
    scaleBox.Precision = 3;
    scaleBox.TextAlign = HorizontalAlignment.Right;
    scaleBox.ContentValidChanged +=
      new EventHandler(OnContentValidChanged);
    scaleBox.Validating +=
      new CancelEventHandler(OnBrushValidating);

    Controls.Add(imNameLabel);
    Controls.Add(imSelector);
    Controls.Add(wrapLabel);
    Controls.Add(wrapCombo);
    Controls.Add(scaleLabel);
    Controls.Add(scaleBox);
  }

  private TextureBrush TextureBrush {
    get {
      return Brush as TextureBrush;
    }
  }

  protected override void UpdateBrush() {
    TextureBrush textureBrush = TextureBrush;
    if (textureBrush != null) {
      imSelector.ImageName = _images.ToName(textureBrush.Image);
      wrapCombo.WrapMode = textureBrush.WrapMode;
      // The first matrix element is M11, which equals the scale for a transform built only by
      // ScaleTransform(s, s), as StoreBrush does. A scale of 2 gives elements 2, 0, 0, 2, 0, 0, so
      // 2 is read back.
      scaleBox.Number = textureBrush.Transform.Elements[0];
    }
  }

  protected override void StoreBrush() {
    Image image = imSelector.Image;
    // Nothing is built while Updating, with no image selected, or while the scale text is invalid.
    if ((Updating == false) && image != null && scaleBox.ContentValid) {
      WrapMode wrapMode = wrapCombo.WrapMode;
      // The source rectangle covers the whole image, so the full picture tiles and the scale is
      // applied afterwards to the brush's transform.
      RectangleF rect = new RectangleF(0, 0, image.Width, image.Height);
      float scale = (float)scaleBox.Number;
      TextureBrush textureBrush = new TextureBrush(image, wrapMode, rect);
      textureBrush.ScaleTransform(scale, scale);
      Brush = textureBrush;
    }
  }

  protected override void Dispose(bool disposing) {
    imSelector.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    scaleBox.ContentValidChanged -=
      new EventHandler(OnContentValidChanged);
    
    base.Dispose (disposing);
  }

  private ImageSelector imSelector;
  private WrapModeCombo wrapCombo;
  private MagicTextBox scaleBox;

  /// <summary>
  /// One image service instance, shared by every panel of this type, used here only to turn an
  /// image back into its name.
  /// </summary>
  private static IImageService _images = ImageContainer.Instance;

}


}
