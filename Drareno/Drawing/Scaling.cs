/*
 * Holds shared scale constants in a class that cannot be instantiated.
 */
namespace Drareno.Drawing {
  public sealed class Scaling {

    public static readonly float ScreenScale = 3.937008f;
    public static readonly double DefaultMaxScale = 8.0;
    public static readonly double DefaultMinScale = 0.125;

    private Scaling() {
    }
    
  }

}
