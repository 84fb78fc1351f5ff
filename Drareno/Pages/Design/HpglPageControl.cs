/*
 * A page control whose underlying shape is an HpglPage; it adds no other behaviour.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;

  public class HpglPageControl : PageControl
  {
    #region IMPLEMENTIONS
    protected override IShape CreateShape(){
      return new HpglPage();
    }
    #endregion

    #region CONSTRUCTORS AND DESTRUCTORS
    public HpglPageControl() :base()
    {
    }
    #endregion
  }
}
