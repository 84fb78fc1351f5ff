/*
 * A two-dimensional plot frame whose area is a LinearPlotArea. On top of the Y scale settings
 * inherited from PlotFrame2D it exposes an X paper scale and an X scale. Their setters copy the
 * given values into the area's existing objects rather than replacing them.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using Drareno.Drawing;
using Drareno.Plotting;
using Drareno.Plotting.Design;
using Drareno.Util;

public class LinearPlotFrame: PlotFrame2D, ILinearPlotFrame {

   #region construction

   // Needed for persistency!
   public LinearPlotFrame(): base() {}
   public LinearPlotFrame(string name): base(name) {}

   public LinearPlotFrame(string name, float x, float y, float w, float h, float phi):
             base(name, x, y, w, h, phi) {}

   public LinearPlotFrame(string name, RectF r): base(name, r) {}

   #endregion

   /// <summary>
   /// The cast gives null if _area is not a LinearPlotArea; CreateArea below always supplies one.
   /// </summary>
   private LinearPlotArea LinearArea { get { return _area as LinearPlotArea; } }

   public PaperScaleAttrib XPScale {
      get { return LinearArea.XPScale; }
      set { LinearArea.XPScale.Set(value); }
   }

   public ScaleAttrib XScale {
      get { return LinearArea.XScale; }
      set { LinearArea.XScale.Set(value); }
   }

   protected override PlotArea CreateArea()
   {
      return new LinearPlotArea();
   }
}
}
