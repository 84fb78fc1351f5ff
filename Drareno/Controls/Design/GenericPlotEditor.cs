/*
 * Edits a plot through a property grid that fills the control, with the grid's help pane hidden.
 */
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
	internal class GenericPlotEditor : PlotEditorBase
        {
	        private PropertyGrid grid;

                public GenericPlotEditor()
                {
                        grid = new PropertyGrid();

                        grid.Dock = DockStyle.Fill;
                        grid.HelpVisible = false;
                        Controls.Add(grid);
                }

                public override Plot Plot
                {
                        // The grid edits the selected object's properties directly, so Apply has
                        // nothing to write back and ContentValid is always true.
                        set { grid.SelectedObject = value; }
                }

                public override bool ContentValid
                {
                        get { return true; }
                }

                public override void Apply()
                {
                }
        }
}
