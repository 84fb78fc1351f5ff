namespace Drareno.Drawing.Design {

   /// <summary>
   /// Text Shape class.
   /// </summary>
   public class TextShape : Rectangle {

      /// <summary>
      /// Placing this control creates a DTextShape.
      /// </summary>
      protected override IShape CreateShape() {
         return new DTextShape();
      }
   }
}
