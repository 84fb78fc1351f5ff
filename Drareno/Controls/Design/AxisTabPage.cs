/*
 * Builds an axis editor page that nests five child tab pages inside one tab control: a position
 * page, a scale page and three tick pages for tick slots 0, 1 and 2. Assigning PlotAxis gives the
 * axis to the position and scale pages and gives each tick object to its tick page. Apply later
 * pushes the position and scale edits and writes the three tick objects back into the axis.
 * Validity is the AND of all five children, and each child's ContentValidChanged goes to the
 * inherited handler, so this page reports only its own validity transitions.
 */
using System;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
        internal class AxisTabPage : AxisTabPageBase
        {
                /// <summary>
                /// Axis last assigned through PlotAxis; Apply writes the ticks back only when it is
                /// not null.
                /// </summary>
                private PlotAxis _axis = null;
                private MagicTabControl axisProps;
                private PositionTabPage position;
                private ScaleTabPage scale;
                private TickTabPage tick0;
                private TickTabPage tick1;
                private TickTabPage tick2;

                public AxisTabPage()
                {
                        axisProps = new MagicTabControl();
                        position = new PositionTabPage();
                        scale = new ScaleTabPage();
                        // Built with 0, 1 and 2, the same indexes that PlotAxis and Apply use into
                        // Ticks for these pages.
                        tick0 = new TickTabPage(0);
                        tick1 = new TickTabPage(1);
                        tick2 = new TickTabPage(2);

                        // All five children share one handler, which recomputes ContentValid over
                        // every child, so a change in any page can flip this page's overall
                        // validity.
                        position.ContentValidChanged += new EventHandler(OnContentValidChanged);
                        scale.ContentValidChanged += new EventHandler(OnContentValidChanged);
                        tick0.ContentValidChanged += new EventHandler(OnContentValidChanged);
                        tick1.ContentValidChanged += new EventHandler(OnContentValidChanged);
                        tick2.ContentValidChanged += new EventHandler(OnContentValidChanged);

                        // Layout is suspended while pages are added and properties set, and
                        // resumed with an immediate layout pass at the end.
                        axisProps.SuspendLayout();

                        axisProps.TabPages.Add(position);
                        axisProps.TabPages.Add(scale);
                        axisProps.TabPages.Add(tick0);
                        axisProps.TabPages.Add(tick1);
                        axisProps.TabPages.Add(tick2);

                        axisProps.BackColor = System.Drawing.Color.Silver;
                        axisProps.Dock = DockStyle.Fill;
                        axisProps.Name = "axisProps";
                        axisProps.Appearance = VisualAppearance.MagicOffice;
                        axisProps.Style = VisualStyle.IDE;
                        axisProps.IDEPixelBorder = true;
                        axisProps.PositionTop = true;
                        axisProps.ShowClose = false;
                        axisProps.ShowArrows = false;
                        // 348 x 292 is the page's 356 x 300 minus the 4-pixel docking padding on
                        // each side (356 - 2*4 = 348, 300 - 2*4 = 292).
                        axisProps.Size = new System.Drawing.Size(348, 292);

                        Controls.Add(axisProps);
                        DockPadding.All = 4;
                        Size = new System.Drawing.Size(356, 300);

                        axisProps.ResumeLayout(true);

                }

		public override PlotAxis PlotAxis
                {
                        set
                        {
                                _axis = value;
                                position.PlotAxis = value;
                                scale.PlotAxis = value;

                                // With a null axis the tick pages keep whatever ticks they held
                                // before; with a non-null axis, Ticks must have at least three
                                // entries.
                                if(value != null)
                                {
                                        tick0.Tick = value.Ticks[0];
                                        tick1.Tick = value.Ticks[1];
                                        tick2.Tick = value.Ticks[2];
                                }
                        }
                }

                public override bool ContentValid
                {
                        get
                        {
                                return(
                                        position.ContentValid &&
                                        scale.ContentValid &&
                                        tick0.ContentValid &&
                                        tick1.ContentValid &&
                                        tick2.ContentValid
                                );
                        }
                }

                protected override void Dispose(bool disposing)
                {
                        // A new delegate for the same target and method compares equal, so each
                        // line removes the handler added in the constructor.
                        position.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        scale.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        tick0.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        tick1.ContentValidChanged -= new EventHandler(OnContentValidChanged);
                        tick2.ContentValidChanged -= new EventHandler(OnContentValidChanged);

                        base.Dispose(disposing);
                }

                public override void Apply()
                {
                        position.Apply();
                        scale.Apply();

                        // Position and scale were given the axis in PlotAxis and apply their own
                        // edits; the tick objects are written back here into slots 0 to 2.
                        if(_axis != null)
                        {
                                _axis.Ticks[0] = tick0.Tick;
                                _axis.Ticks[1] = tick1.Tick;
                                _axis.Ticks[2] = tick2.Tick;
                        }
                }
        }
}
