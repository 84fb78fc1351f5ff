/*
 * A two-dimensional plot frame whose area is a PolarPlotArea. It has the plot and Y scale
 * properties of PlotFrame2D but adds no X scale, overriding only CreateArea.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using Drareno.Drawing;
using Drareno.Plotting;
using Drareno.Util;

public class PolarPlotFrame: PlotFrame2D, IPolarPlotFrame {

   #region construction

   // Needed for persistency!
   public PolarPlotFrame(): base() {}
   public PolarPlotFrame(string name): base(name) {}

   public PolarPlotFrame(string name, float x, float y, float w, float h, float phi):
             base(name, x, y, w, h, phi) {}

   public PolarPlotFrame(string name, RectF r): base(name, r) {}

   #endregion

   protected override PlotArea CreateArea()
   {
      return new PolarPlotArea();
   }
}
}
