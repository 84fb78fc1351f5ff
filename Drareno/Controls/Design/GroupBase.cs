/*
 * Tracks whether a group's content is valid. OnContentValidChanged recomputes ContentValid and
 * raises ContentValidChanged only when the result differs from the cached value, which starts
 * true.
 */
using System;
using System.Windows.Forms;


namespace Drareno.Controls.Design {


public abstract class GroupBase : GroupBox {

  public abstract bool ContentValid { get; }

  public GroupBase() {
    _valid = true;
  }

  public event EventHandler ContentValidChanged;

  protected void OnContentValidChanged(object sender, EventArgs e) {
    bool valid = ContentValid;
    if (valid != _valid) {
      _valid = valid;
      if (ContentValidChanged != null)
        ContentValidChanged(this, EventArgs.Empty);
    }
  }

  private bool _valid;

}


}
