/*
 * A frame control whose shape is a TableFrame; it adds no other behaviour.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;

  public class TableFrameControl : FrameControl
  {
    #region CONSTRUCTORS AND DESTRUCTORS

    public TableFrameControl() :base()
    {
    }
    #endregion

    #region IMPLEMENTIONS
    protected override IShape CreateShape()
    {
      return new TableFrame();
    }
    #endregion
  }
}
