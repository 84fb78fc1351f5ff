/*
 * Context and main menus that carry an ImageList through the IconMenu interface, so IconMenuItem
 * can resolve image indexes against whichever menu owns it. Each starts with an empty list that
 * callers may replace.
 */
using System;
using System.Windows.Forms;

namespace Drareno.Controls
{
  // Using interfaces instead of inheriting, because,
  // we also derive from main menus, which doesnt inherit ...
  public class IconContextMenu : ContextMenu, IconMenu {
  	private ImageList _images;
    
    public IconContextMenu() : base() {
      _images = new ImageList();
    }
    
    public ImageList ImageList {
      // Assigning replaces the list; items read it when they paint, so a new list shows on the
      // next redraw.
      set { _images = value; }
      get { return _images; }
    }
  }


  public class IconMainMenu : MainMenu, IconMenu {
  	private ImageList _images;
    
    public IconMainMenu() : base() {
      _images = new ImageList();
    }
  
    public event EventHandler StatusChanged;
    
    public ImageList ImageList {
      set { _images = value; }
      get { return _images; }
    }

    protected virtual void OnStatusChanged() {
      if (StatusChanged != null)
        StatusChanged(this, EventArgs.Empty);
    }
  }

}
