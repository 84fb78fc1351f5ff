/*
 * A page control whose underlying shape is a ContainerPage; it adds no other behaviour.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;

  public class ContainerPageControl : PageControl
  {
    #region IMPLEMENTIONS
    protected override IShape CreateShape()
    {
      return new ContainerPage();
    }
    #endregion
    #region CONSTRUCTORS AND DESTRUCTORS

    public ContainerPageControl() :base()
    {
    }
    #endregion
  }
}
