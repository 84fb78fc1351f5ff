using System;
using System.Windows.Forms;


namespace Drareno.Controls.Design {
public abstract class EnumCombo : TextComboBox {
    
    public EnumCombo() {
      DropDownStyle = ComboBoxStyle.DropDownList;
      // Enum members whose names start with an underscore are left out of the list, and so are
      // the repeats that alias members with equal values give.
      foreach (object item in Enum.GetValues(ContainedType)) {
        String str = item.ToString();
        if (str[0] != '_' && !Items.Contains(item))
          Items.Add(item);
      }
    }

    abstract protected Type ContainedType { get; }

}


}
