/*
 * Adds an abstract ShowAll setting to GroupBase for subclasses to implement.
 */
using System.Windows.Forms;


namespace Drareno.Controls.Design {
internal abstract class PropGroupBase : GroupBase {

  protected PropGroupBase() {
  }

  public abstract bool ShowAll { get; set; }

}

}
