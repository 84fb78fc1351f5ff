/*
 * A plot frame control whose shape is a PolarPlotFrame; it adds no other behaviour.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;

  public class PolarPlotFrameControl : PlotFrameControl
  {
    #region IMPLEMENTIONS
    protected override IShape CreateShape()
    {
      return new PolarPlotFrame();
    }
    #endregion

    #region CONSTRUCTORS AND DESTRUCTORS

    public PolarPlotFrameControl() :base()
    {
    }
    #endregion
  }
}
