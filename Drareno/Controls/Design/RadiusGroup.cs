/*
 * Reuses the two-field group as an inner/outer radius editor; PlotBounds packs the inner value
 * into X and the outer value into Y of a PointF.
 */
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	internal class RadiusGroup : BoundsGroupBase
        {
                public RadiusGroup()
                {
                        leftLabel.Text = "Inner:";
                        topLabel.Text = "Outer:";

                        Name = "radiusGroup";
                        Text = "Radius:";
                        // Height 56 fits the single row of fields at y = 24.
                        Size = new System.Drawing.Size(232, 56);
                }

                public PointF PlotBounds
                {
                        get { return new PointF((float) leftBox.Number, (float) topBox.Number); }
                        set { leftBox.Number = value.X;
                              topBox.Number = value.Y; }
                }
        }
}
