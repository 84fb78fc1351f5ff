/*
 * Lays out a flat group box with two labelled numeric fields side by side in one row, exposed to
 * subclasses as left and top. The group is valid when both fields hold valid floating-point text.
 * Subclasses set the label captions and may add further rows, and each box's validity change is
 * routed to an inherited handler so the group can report it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;

namespace Drareno.Controls.Design
{

	internal abstract class BoundsGroupBase : GroupBase
        {
                /// <summary>
                /// Protected so subclasses can caption the labels and read or write the boxes'
                /// numbers.
                /// </summary>
                protected Label leftLabel;
                protected MagicTextBox leftBox;
                protected Label topLabel;
                protected MagicTextBox topBox;

                public BoundsGroupBase()
                {
                        leftLabel = new Label();
                        leftBox = new MagicTextBox();
                        topLabel = new Label();
                        topBox = new MagicTextBox();

                        // Row one sits at y = 24; labels are 48 wide and right-aligned, so their
                        // text ends where a box starts at x = 56 or x = 168.
                        leftLabel.Location = new System.Drawing.Point(8, 24);
                        leftLabel.Size = new System.Drawing.Size(48, 24);
                        leftLabel.Name = "leftLabel";
                        leftLabel.TextAlign = ContentAlignment.TopRight;

                        leftBox.Location = new System.Drawing.Point(56, 24);
                        leftBox.Size = new System.Drawing.Size(48, 22);
                        leftBox.Text = "0";
                        leftBox.TextAlign = HorizontalAlignment.Right;
                        // The Float domain decides when ContentValid holds for the two shared
                        // fields.
                        leftBox.Domain = TextBoxDomain.Float;
                        leftBox.ContentValidChanged += new EventHandler(OnContentValidChanged);

                        topLabel.Location = new System.Drawing.Point(120, 24);
                        topLabel.Size = new System.Drawing.Size(48, 24);
                        topLabel.Name = "topLabel";
                        topLabel.TextAlign = ContentAlignment.TopRight;

                        topBox.Location = new System.Drawing.Point(168, 24);
                        topBox.Size = new System.Drawing.Size(48, 22);
                        topBox.Text = "0";
                        topBox.TextAlign = HorizontalAlignment.Right;
                        topBox.Domain = TextBoxDomain.Float;
                        topBox.ContentValidChanged += new EventHandler(OnContentValidChanged);

                        Controls.Add(leftLabel);
                        Controls.Add(leftBox);
                        Controls.Add(topLabel);
                        Controls.Add(topBox);

                        FlatStyle = FlatStyle.Flat;
                        TabStop = false;
                        Location = new System.Drawing.Point(8, 8);
                        // 88 is tall enough for the second row that BoundsGroup adds at y = 56;
                        // RadiusGroup shrinks the height to 56 for this single row.
                        Size = new System.Drawing.Size(232, 88);
                }

                public override bool ContentValid { get
                {
                        return
                                leftBox.ContentValid &&
                                topBox.ContentValid;
                } }

                /// <summary>
                /// Handlers are removed before the base dispose, matching the two subscriptions
                /// made in the constructor.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                        leftBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        topBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);

                        base.Dispose(disposing);
                }
        }
}
