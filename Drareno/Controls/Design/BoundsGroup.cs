/*
 * Extends the two-field left/top group with a second row for width and height, giving a four-field
 * editor for a floating-point rectangle. PlotBounds maps the four boxes to and from a RectangleF,
 * and ContentValid requires the inherited boxes and both new boxes to hold valid text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;

namespace Drareno.Controls.Design
{

	internal class BoundsGroup : BoundsGroupBase
        {
                private MagicTextBox widthBox;
                private MagicTextBox heightBox;

                /// <summary>
                /// The new row is placed at y = 56, one row below the inherited row at y = 24,
                /// using the same x columns (labels at 8 and 120, boxes at 56 and 168).
                /// </summary>
                public BoundsGroup()
                {
                        Label widthLabel = new Label();
                        widthBox = new MagicTextBox();
                        Label heightLabel = new Label();
                        heightBox = new MagicTextBox();

                        // The base leaves its label captions empty, so each subclass names the two
                        // inherited fields.
                        leftLabel.Text = "Left:";
                        topLabel.Text = "Top:";

                        widthLabel.Location = new System.Drawing.Point(8, 56);
                        widthLabel.Size = new System.Drawing.Size(48, 24);
                        widthLabel.Name = "widthLabel";
                        widthLabel.Text = "Width:";
                        widthLabel.TextAlign = ContentAlignment.TopRight;

                        widthBox.Location = new System.Drawing.Point(56, 56);
                        widthBox.Size = new System.Drawing.Size(48, 22);
                        widthBox.Text = "0";
                        widthBox.TextAlign = HorizontalAlignment.Right;
                        // The size fields use FloatPos while the inherited position fields use
                        // Float, so width and height are validated against a different domain than
                        // left and top.
                        widthBox.Domain = TextBoxDomain.FloatPos;
                        // Validity changes from either size box go to the shared handler, as the
                        // inherited boxes' changes do.
                        widthBox.ContentValidChanged += new EventHandler(OnContentValidChanged);

                        heightLabel.Location = new System.Drawing.Point(120, 56);
                        heightLabel.Size = new System.Drawing.Size(48, 24);
                        heightLabel.Name = "heightLabel";
                        heightLabel.Text = "Height:";
                        heightLabel.TextAlign = ContentAlignment.TopRight;

                        heightBox.Location = new System.Drawing.Point(168, 56);
                        heightBox.Size = new System.Drawing.Size(48, 22);
                        heightBox.Text = "0";
                        heightBox.TextAlign = HorizontalAlignment.Right;
                        heightBox.Domain = TextBoxDomain.FloatPos;
                        heightBox.ContentValidChanged += new EventHandler(OnContentValidChanged);

                        Controls.Add(widthLabel);
                        Controls.Add(widthBox);
                        Controls.Add(heightLabel);
                        Controls.Add(heightBox);

                        Name = "boundsGroup";
                        Text = "Bounds:";
                }

                /// <summary>
                /// Get builds the rectangle from the four boxes in X, Y, Width, Height order, each
                /// Number cast to float; set writes each component into its box so an existing
                /// rectangle is shown for editing.
                /// </summary>
                public RectangleF PlotBounds
                {
                        get { return new RectangleF((float) leftBox.Number, (float) topBox.Number,
                                                    (float) widthBox.Number, (float) heightBox.Number); }
                        set { leftBox.Number = value.X;
                              topBox.Number = value.Y;
                              widthBox.Number = value.Width;
                              heightBox.Number = value.Height; }
                }

                /// <summary>
                /// All four boxes must be valid; the base check covers left and top.
                /// </summary>
                public override bool ContentValid { get
                {
                        return
                                base.ContentValid &&
                                widthBox.ContentValid &&
                                heightBox.ContentValid;
                } }

                protected override void Dispose(bool disposing)
                {
                        // Only the handlers added here are removed; the base Dispose removes those
                        // on left and top.
                        widthBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        heightBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);

                        base.Dispose(disposing);
                }
        }
}
