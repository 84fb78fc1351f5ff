/*
 * Declares the write-only PlotAxis property through which axis editor pages receive their axis.
 */
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
        internal abstract class AxisTabPageBase : TabPageBase
        {
                public abstract PlotAxis PlotAxis { set; }
        }
}
