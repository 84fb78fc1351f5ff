/*
 * A plot frame control whose shape is a LinearPlotFrame; it adds no other behaviour.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;

  public class LinearPlotFrameControl : PlotFrameControl
  {
    #region IMPLEMENTIONS
    protected override IShape CreateShape()
    {
      return new LinearPlotFrame();
    }
    #endregion

    #region CONSTRUCTORS AND DESTRUCTORS

    public LinearPlotFrameControl() :base()
    {
    }
    #endregion
  }
}
