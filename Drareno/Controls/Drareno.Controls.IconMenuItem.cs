/*
 * Owner-drawn menu items in a flat style: drop-down items get a shaded stripe on the left holding
 * an icon or check glyph, a tinted selection box, and shortcut text on the right. IconMenuItem
 * measures the item in OnMeasureItem and remembers its height; OnDrawItem then paints the
 * background, the icon or checkmark, and the text, in that order. All items share one static
 * ColorGroup blended from system colors, refreshed through a hidden control's SystemColorsChanged
 * event. Images come either from the item itself or, by index, from the ImageList of the IconMenu
 * that owns it. DockStatusMenuItem reuses the checkmark slot to draw a three-state dock glyph.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

using Drareno.Icons;
using Drareno.Applic;

namespace Drareno.Controls
{
	#region IconMenuItem
	public class IconMenuItem : MenuItem {
    //-------------------------[ Static Members ]---------------------------

    private static int HEIGHT;
    /// <summary>
    /// Small-icon width from the system. ICON_SIZE and STRIPE_WIDTH each add 5 pixels, so a
    /// 16-pixel icon gives 21 and 26.
    /// </summary>
    protected static int BITMAP_SIZE;
    private static int ICON_SIZE;
    private static int STRIPE_WIDTH;
    /// <summary>
    /// Read once in the static constructor, so the constructors that set OwnerDraw use the setting
    /// as it stood when the class was first used.
    /// </summary>
    private static bool SHOW_ICONS;
    /// <summary>
    /// Never shown; it exists only to receive SystemColorsChanged.
    /// </summary>
    private static readonly Control DUMMY = new Control();
    /// <summary>
    /// Shared by every item's drawing, so a color scheme change reaches all menus at once.
    /// </summary>
    private static readonly ColorGroup COLORS = new ColorGroup();
    /// <summary>
    /// Converts the Shortcut value, cast to Keys, into the text measured in OnMeasureItem and drawn
    /// in DrawMenuText.
    /// </summary>
    private static readonly TypeConverter KEY_CONV = 
      TypeDescriptor.GetConverter(typeof(Keys));

    /// <summary>
    /// Runs once before first use; every size here derives from the system small-icon width.
    /// </summary>
    static IconMenuItem() {
      HEIGHT = SystemInformation.MenuHeight - 1;
      BITMAP_SIZE = SystemInformation.SmallIconSize.Width;
      ICON_SIZE = BITMAP_SIZE + 5;
      STRIPE_WIDTH = ICON_SIZE + 5;
      SHOW_ICONS = ServiceViewBase.ShowMenuItemIcons;
      // Activate the handle of the dummy control, 
      // and install a change handler
      IntPtr handle = DUMMY.Handle;
      DUMMY.SystemColorsChanged += new EventHandler(OnSystemColorsChanged);
    }

    // Callback invoked when the user changes system colors
    // (thereby invalidating the current color scheme)
    private static void OnSystemColorsChanged(object sender, EventArgs e) {
      // Recomputes the shared colors; items pick them up the next time they paint.
      COLORS.Update();
    }

		//--------------------[ Constructors and Destructors ]---------------------

    public IconMenuItem() : this("", -1) {}

    public IconMenuItem(string text) : this(text, -1) {}

    /// <summary>
    /// An index of -1 means no ImageList lookup, since the Image getter only consults the list for
    /// indexes of 0 or more.
    /// </summary>
    public IconMenuItem(string text, int index) : base(text) {
      _showInToolBar = true;
      _index = index;
      _image = null;
      // Owner drawing is on only when menu icons are configured to show; otherwise none of the
      // drawing overrides below take part.
      OwnerDraw = SHOW_ICONS;
    }

    public IconMenuItem(string text, Image image) : base(text) {
      _showInToolBar = true;
      _index = -1;
      _image = image;
      OwnerDraw = SHOW_ICONS;
    }

    public IconMenuItem(string text, string image) : base(text) {
      _showInToolBar = true;
      _index = -1;
      // The name is first resolved through IconLoader and the result copied into a new Bitmap.
      // Only if that yields nothing is it treated as a file path, and an unreadable file leaves
      // the item without an image.
      Image loaded = IconLoader.LoadImage(image);
      _image = loaded != null ? new Bitmap(loaded) : null;
      if (_image == null && System.IO.File.Exists(image)) {
        try {
          _image = new Bitmap(image);
        } catch (Exception) {
          _image = null;
        }
      }
      OwnerDraw = SHOW_ICONS;
    }

    public IconMenuItem(MenuItem copy) {
      // Only the toolbar flag, image and image index carry over, and only from another
      // IconMenuItem; MergeMenu brings in the base menu item's settings and subitems.
      IconMenuItem item = copy as IconMenuItem;
      if (item != null) {
        _showInToolBar = item._showInToolBar;
        _image = item._image;
        _index = item._index;
      }
      MergeMenu(copy);
    }

    //-----------------------------[ Fields ]-----------------------------

    private bool _showInToolBar;
    private bool _checkBox;
    private int _index;
    /// <summary>
    /// Item height from the last OnMeasureItem. DrawCheckmark and DrawIcon centre vertically within
    /// it, so it is 0 until the item has been measured.
    /// </summary>
    private int _height;
    private Image _image;
    private object _tag;

    //-------------------------[ Public Properties ]------------------------

    public bool CheckBox {
      get { return _checkBox; }
      set { _checkBox = value; }
    }

    public int ImageIndex {
      get { return _index; }
      // Negative values are clamped to 0, so assigning -1 here selects the first image rather than
      // none.
      set { _index = Math.Max(value, 0); }
    }

    public object Tag {
      get	{ return _tag; }
      set	{ _tag = value; }
    }

    public bool ShowInToolBar {
      get	{ return _showInToolBar; }
      set	{ _showInToolBar = value; }
    }

    // The image attribute returns an image from two sources.
    // Primarily, it returns the image held in the IconMenuItem.
    // If this field is null, it delegates to the image in
    // the parent menu. It relies upon the menu containing
    // icons to define its images attribute, which an 
    // IconContextMenu and IconMainMenu both do.
    public Image Image {
      get {
        if (_image != null)
          return _image;
        // Example: with _index 3 the item looks in its main menu, or failing that its context
        // menu. It returns image 3 only if that owner implements IconMenu and its list holds at
        // least four images.
        if (_index >= 0) {
          IconMenu iconMenu = GetMainMenu() as IconMenu;
          if (iconMenu == null)
            iconMenu = GetContextMenu() as IconMenu;
  	      if (iconMenu != null && iconMenu.ImageList != null &&
  	          _index < iconMenu.ImageList.Images.Count)
              return iconMenu.ImageList.Images[_index];
    	  }
        return null;
      }
      set {
        _image = value;
        try {
          // Make this color transparent
          // in the newly set image.
          Color color = Color.FromArgb(0x00, 0x80, 0x80);
          // A non-bitmap image throws on the cast, and null throws on MakeTransparent; either way
          // the catch keeps the assigned image as it is.
          Bitmap bitmap = (Bitmap)_image;
          bitmap.MakeTransparent(color);
        } catch(Exception) {
          // No transparency... 
        }
      }
    }

    public bool TopLevel {
      // True for items placed directly in the menu bar; items in drop-downs or context menus have
      // other parents.
      get { return Parent == GetMainMenu(); }
    }

    //------------------------[ Creating Dialog Items ]----------------------

    public override MenuItem CloneMenu() {
      return new IconMenuItem(this);
    }

    //---------------------------[ Drawing Items ]--------------------------

    protected override void OnMeasureItem(MeasureItemEventArgs e) {
      base.OnMeasureItem(e);
      // A text of "-" marks a separator, matching the check in OnDrawItem.
      if (Text == "-") {
        // Separator
        e.ItemHeight = 8;
        e.ItemWidth = 4;
      } else {
        // Include shortcut string in width calculations
        Graphics g = e.Graphics;
        string text = Text + (ShowShortcut && Shortcut != Shortcut.None ? KEY_CONV.ConvertToString((Keys)Shortcut) : "");
        int width = (int)g.MeasureString(text, SystemInformation.MenuFont).Width;
        e.ItemHeight = SystemInformation.MenuHeight + 4;
        // Bar items fit their text. Drop-down items add 40 pixels with a 140-pixel minimum, so
        // text 60 wide gives 140 and text 150 wide gives 190.
        e.ItemWidth = TopLevel ? width : Math.Max(140, width + 40);
      }
      _height = e.ItemHeight;
    }

    protected override void OnDrawItem(DrawItemEventArgs e) {
      try {
        Graphics g = e.Graphics;
        Rectangle bounds = e.Bounds;
        DrawBackground(g, bounds, e.State);
        if (Text == "-") {
          DrawSeparator(g, bounds);
          return;
        } else {
          // An image takes priority: a checked item with an image shows the image in a sunken
          // frame instead of a checkmark.
          Image image = Image;
          if (image != null) {
            bool selected = (e.State & DrawItemState.Selected) > 0;
            DrawIcon(g, image, bounds, selected);
          } else if (Checked || CheckBox || RadioCheck) {
            bool selected = (e.State & DrawItemState.Selected) > 0;
            DrawCheckmark(g, bounds, selected);
          }
          DrawMenuText(g, bounds, e.State);
        }
      } catch (Exception exc) {
        Drareno.Logging.LogService.LogError(this, "OnDrawItem", "", exc);
      }
      base.OnDrawItem(e);
    }

    // Checkmark.
    protected virtual void DrawCheckmark(Graphics g, Rectangle bounds, bool selected) {
      MenuGlyph glyph = RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
      // Centres the glyph box in the measured height and in the stripe; 16-pixel bitmaps in a
      // 26-pixel stripe start 5 pixels in.
      int top = bounds.Top + (_height - BITMAP_SIZE) / 2;
      int left = bounds.Left + (STRIPE_WIDTH - BITMAP_SIZE) / 2;
      if (Enabled) {
        // The selected form adds a dim gray fill and shifts the glyph and border one pixel up and
        // to the left.
        if (selected) {
          // frame
          g.FillRectangle(Brushes.DimGray, left + 1, top,
            BITMAP_SIZE - 3, BITMAP_SIZE - 3);
          DrawGlyph(g, left + 2, top + 1, glyph);
          ControlPaint.DrawBorder3D(g, left, top - 1,
            BITMAP_SIZE - 3, BITMAP_SIZE - 3, Border3DStyle.Bump);
        } else {
          // no frame
          DrawGlyph(g, left + 3, top + 2, glyph);
          ControlPaint.DrawBorder3D(g, left + 1, top,
            BITMAP_SIZE - 3, BITMAP_SIZE - 3, Border3DStyle.Bump);
        }
      } else {
        DrawGlyph(g, left + 3, top + 2, glyph);
        ControlPaint.DrawBorder3D(g, left + 1, top,
          BITMAP_SIZE - 3, BITMAP_SIZE - 3, Border3DStyle.Flat);
      }
    }

    protected virtual void DrawGlyph(Graphics g, int left, int top, MenuGlyph glyph) {
      // Checked items get the system glyph; otherwise an empty ivory square is drawn, which is
      // what an unchecked CheckBox item shows.
      if (Checked) {
        ControlPaint.DrawMenuGlyph(g, new Rectangle(left, top,
          BITMAP_SIZE - 5, BITMAP_SIZE - 5), glyph);
      } else {
        g.FillRectangle(Brushes.Ivory, left, top,
          BITMAP_SIZE - 5, BITMAP_SIZE - 5);
      }
    }

    // Icon
    protected virtual void DrawIcon(Graphics g, Image icon, Rectangle bounds, bool selected) {
      int top = bounds.Top + (_height - BITMAP_SIZE) / 2;
      int left = bounds.Left + (STRIPE_WIDTH - BITMAP_SIZE) / 2;
      // Checked icons get a light sunken frame, reaching one pixel further out when the item is
      // selected.
      if (Checked) {
        int border = selected ? 3 : 2;
        g.FillRectangle(Brushes.WhiteSmoke, left - border, top - border,
          BITMAP_SIZE, BITMAP_SIZE);
        ControlPaint.DrawBorder3D(g, left - border - 1, top - border - 1,
          BITMAP_SIZE + border, BITMAP_SIZE + border, Border3DStyle.Sunken);
      }
      if (Enabled) {
        // A selected icon is drawn one pixel up and to the left, over a disabled-style copy at its
        // resting position.
        if (selected) {
          ControlPaint.DrawImageDisabled(g, icon, left + 1, top, Color.Black);
          g.DrawImage(icon, left, top - 1);
        } else {
          g.DrawImage(icon, left + 1, top);
        }
      } else {
        ControlPaint.DrawImageDisabled(g, icon, left + 1, top, SystemColors.HighlightText);
      }
    }

    private void DrawSeparator(Graphics g, Rectangle bounds) {
      // The line starts past the icon area and ends 2 pixels before the right edge.
      int vcenter = bounds.Y + (bounds.Height / 2);
      Pen pen = new Pen(SystemColors.ControlDark);
      g.DrawLine(pen, bounds.X + ICON_SIZE + 7, vcenter,
                      bounds.X + bounds.Width - 2, vcenter);
      pen.Dispose();
    }

    // Draws the background and the icon stripe.
    protected virtual void DrawBackground(Graphics g, Rectangle bounds, DrawItemState state) {
      Brush bkgnd = null;
      Pen border = null;

      bool selected = (state & DrawItemState.Selected) > 0;
      // Selected or hilited
      if (selected || ((state & DrawItemState.HotLight) > 0)) {
        // An open top-level item uses the stripe color and gets a border on every side except the
        // bottom.
        if (TopLevel && selected != false) {
          bounds.Inflate(-1, 0);
          bkgnd = new SolidBrush(COLORS.Stripe);
          g.FillRectangle(bkgnd, bounds);
          if (Enabled)
            ControlPaint.DrawBorder3D(g, bounds.Left, bounds.Top, bounds.Width, 
              bounds.Height, Border3DStyle.Flat, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
          else  
            ControlPaint.DrawBorder3D(g, bounds.Left, bounds.Top, bounds.Width, 
              bounds.Height, Border3DStyle.Flat);
        } else if (Enabled) {
          bkgnd  = new SolidBrush(COLORS.Selection);
          g.FillRectangle(bkgnd, bounds);
          border = new Pen(COLORS.Border);
          g.DrawRectangle(border, bounds.X, bounds.Y,
            bounds.Width - 1, bounds.Height - 1);
        } else {
          // Disabled items ignore highlighting and paint like an idle drop-down item.
          bkgnd = new SolidBrush(COLORS.Stripe);
          g.FillRectangle(bkgnd, bounds);
          bounds.X += STRIPE_WIDTH;
          bounds.Width -= STRIPE_WIDTH;
          bkgnd.Dispose();
          bkgnd = new SolidBrush(COLORS.Background);
          g.FillRectangle(bkgnd, bounds);
        }
      // Neither selected nor hilited, inside a drop-down.
      } else if (!TopLevel) {
        // The stripe color fills the whole row first, then the area to the right of STRIPE_WIDTH
        // is repainted with the background color.
        bkgnd = new SolidBrush(COLORS.Stripe);
        g.FillRectangle(bkgnd, bounds);
        bounds.X += STRIPE_WIDTH;
        bounds.Width -= STRIPE_WIDTH;
        bkgnd.Dispose();
        bkgnd = new SolidBrush(COLORS.Background);
        g.FillRectangle(bkgnd, bounds);
      } else {
        // Idle bar items use the plain control color.
        g.FillRectangle(SystemBrushes.Control, bounds);
      }
      if (bkgnd != null)
        bkgnd.Dispose();
      if (border != null)
        border.Dispose();
    }

    // Draws item text.
    protected virtual void DrawMenuText(Graphics g, Rectangle bounds, DrawItemState state) {
      // Set up formatting
      StringFormat format = new StringFormat();
      format.HotkeyPrefix = (state & DrawItemState.NoAccelerator) > 0 ?
                            HotkeyPrefix.Hide : HotkeyPrefix.Show;

      // These flags compare the control color with exact opaque black and exact opaque white.
      bool isBlackScheme = SystemColors.Control.ToArgb() == Color.FromArgb(255,0,0,0).ToArgb();  
      bool isWhiteScheme = SystemColors.Control.ToArgb() == Color.FromArgb(255, 255, 255, 255).ToArgb();

      // Center calculations
      string nofmt = Text;
      string org = nofmt;
      // The first & is removed only for measuring. Centring uses the visible width, while the
      // original text is drawn so the prefix still shows as an underline.
      if (TopLevel) {
        int p = nofmt.IndexOf("&");
        if (p != -1)
          nofmt = nofmt.Remove(p, 1);
      }
      int textwidth = (int)g.MeasureString(nofmt, SystemInformation.MenuFont).Width;
      int x = TopLevel ? bounds.Left + (bounds.Width - textwidth) / 2 :
                         bounds.Left + ICON_SIZE + 10;
      int y = TopLevel ? 2 : 4;
      y += bounds.Top;
      
      // Create colors scheme
      Brush frgnd = null;
      // Disabled text is MenuText at alpha 120; enabled text is black unless the control color is
      // black.
      if (!Enabled)
        frgnd = new SolidBrush(Color.FromArgb(120, SystemColors.MenuText));
      else if (isBlackScheme) {
        frgnd = new SolidBrush(Color.FromArgb(255, SystemColors.MenuText));
      } else 
        frgnd = new SolidBrush(Color.Black);

      // On a white scheme, text turns white when the item is hot, or when it is selected inside a
      // drop-down.
      if (isWhiteScheme) {
        if ((state & DrawItemState.HotLight) > 0 ||
            ((state & DrawItemState.Selected) > 0 && !TopLevel)) {
          frgnd = new SolidBrush(Color.FromArgb(255, Color.White));
        }
      }

      if (TopLevel)
        nofmt = org;
      
      g.DrawString(nofmt, SystemInformation.MenuFont, frgnd, x, y, format);
      if (!TopLevel) {
        // Right-to-left layout makes the shortcut run leftward from x = bounds.Width - 10, keeping
        // it right-aligned.
        format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
        g.DrawString((ShowShortcut && Shortcut != Shortcut.None ? KEY_CONV.ConvertToString((Keys)Shortcut) : ""), SystemInformation.MenuFont, frgnd,
                    bounds.Width - 10, y, format);
      }
      frgnd.Dispose();
    }
	}

	#endregion IconMenuItem

	#region DockStatusMenuItem
  // A menu item with three states instead of two: each click
  // advances the dock status to the next of its three values.
  // To use, subclass it or listen for the MenuItem.Click event
  // and cast the sender to this menu type.
  //
  // The menuitem is initialized with the CheckBox
  // property set to true so that the state glyph
  // is drawn in place of the checkmark.
	public class DockStatusMenuItem : IconMenuItem {
    /// <summary>
    /// Current glyph state; it starts as Docked and advances on each click.
    /// </summary>
    private DockStatus _status;

    // Constructors and Destructors
    public DockStatusMenuItem() :
      this("")  { }

    public DockStatusMenuItem(string text) : base(text) {
      DockStatus = DockStatus.Docked;
      CheckBox = true;
    }

    // Public Properties
    public DockStatus DockStatus {
      get	{ return _status; }
      set	{ _status = value; }
    }

    // Handling events.
    protected override void OnClick(EventArgs e) {
      // Increment state, with 3 possible state
      _status = (DockStatus)(((int)_status+1) % 3);
      // The state changes before base.OnClick raises Click, so handlers see the new status.
      base.OnClick(e);
    }

    // Drawing
    protected override void DrawGlyph(Graphics g, int left, int top, MenuGlyph glyph) {
      // Unlike the base DrawGlyph, this always draws the state glyph on white, whatever Checked
      // is.
      g.FillRectangle(Brushes.White, left, top, BITMAP_SIZE-5, BITMAP_SIZE-5);

      // The transform is saved and restored so the line offsets below stay local to the box.
      Matrix save = g.Transform;
      g.TranslateTransform(left+2, top+2);
      Pen pen = Pens.Black;
      // A value outside the three cases leaves the box blank.
      switch (_status) {
        case DockStatus.Hidden:
          g.DrawLine(pen, 0, 0, 8, 8);
          g.DrawLine(pen, 1, 0, 8, 7);
          g.DrawLine(pen, 0, 1, 7, 8);
          
          g.DrawLine(pen, 0, 8, 8, 0);
          g.DrawLine(pen, 1, 8, 8, 1);
          g.DrawLine(pen, 0, 7, 7, 0);
          break;
        case DockStatus.Undocked:
          g.DrawLine(pen, 0, 4, 2, 4);
          g.DrawLine(pen, 3, 0, 3, 8);
          g.DrawLine(pen, 3, 2, 9, 2);
          
          g.DrawLine(pen, 3, 5, 9, 5);
          g.DrawLine(pen, 3, 6, 9, 6);
          g.DrawLine(pen, 9, 2, 9, 6);
          break;
        case DockStatus.Docked:
          g.DrawLine(pen, 5, 7, 5, 9);
          g.DrawLine(pen, 1, 6, 9, 6);
          g.DrawLine(pen, 3, 0, 3, 6);
          
          g.DrawLine(pen, 6, 0, 6, 6);
          g.DrawLine(pen, 7, 0, 7, 6);
          g.DrawLine(pen, 3, 0, 7, 0);
          break;
      }
      g.Transform = save;
    }
  }
	#endregion DockStatusMenuItem

  #region ColorGroup

	// The values are in the range (0-255)
  public class ColorGroup {
    private Color back;
    private Color stripe;
    private Color select;
    private Color border;

    /// <summary>
    /// Colors are computed here and again on each Update call.
    /// </summary>
    public ColorGroup() {
      Update();
    }

    public Color Background {
      get  { return back; }
    }

    public Color Stripe {
      get  { return stripe; }
    }

    public Color Selection {
      get  { return select; }
    }

    public Color Border {
      get  { return border; }
    }

    // Updates colors depending on system color scheme
    public void Update() {
      // Calculate colors
      back    = CalculateColor(SystemColors.Window, SystemColors.Control, 220);
      // Selection is a light tint of the highlight color over the window color. Stripe blends the
      // control color into the background computed just above, so back must be set first.
      select  = CalculateColor(SystemColors.Highlight, SystemColors.Window, 70);
      stripe  = CalculateColor(SystemColors.Control, back, 195);
      // The border uses the highlight color at full opacity.
      border  = Color.FromArgb(0xFF, SystemColors.Highlight); // Opaque
    }

    // Calculates a composite color by alpha blending a front color
    // with a back color. The input colors specify (0-255).
    private static Color CalculateColor(Color front, Color back, int alpha) {
      // Solid color obtained as a weighted average by
      // using alpha as a weight. The alpha value determines
      // how solid the front color is. Alpha of 255 gives
      // a solid front color.
      Color src = Color.FromArgb(0xFF, front);
      Color dst = Color.FromArgb(0xFF, back);

      int ri = src.R;
      int gi = src.G;
      int bi = src.B;

      int ro = dst.R;
      int go = dst.G;
      int bo = dst.B;
                        
      // For each channel: front × alpha/255 + back × (255 − alpha)/255, truncated by the byte
      // cast. For example, front 255, back 212 and alpha 220 give 220 + 29.1, which becomes 249.
      float rr = ri * alpha/255F + ro * ((255-alpha)/255F);
      byte red = (byte)rr;
    
      float rg = gi * alpha/255F + go * ((255-alpha)/255F);
      byte green = (byte)rg;
    
      float rb = bi * alpha/255F + bo * ((255-alpha)/255F);
      byte blue = (byte)rb;

      return Color.FromArgb(0xFF, red, green, blue);// Opaque
    }

  }

	#endregion ColorGroup

}
