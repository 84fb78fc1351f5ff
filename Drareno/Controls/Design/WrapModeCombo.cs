/*
 * Offers the WrapMode values that EnumCombo lists, and reads or sets the selection as a WrapMode.
 */
using System;
using System.Drawing.Drawing2D;


namespace Drareno.Controls.Design {


public class WrapModeCombo : EnumCombo {

  public WrapModeCombo() {}

  protected override Type ContainedType {
    get {
      return typeof(WrapMode);
    }
  }

  public WrapMode WrapMode {
    get {
      return (WrapMode)SelectedItem;
    }
    set {
      SelectedItem = value;
    }
  }
  
}


}
