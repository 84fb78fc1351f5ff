/*
 * Status bar that draws each owner-drawn panel itself: a 3D border, then an optional icon, then
 * the text. Busy panels supply their animated frame through GetIcon, and other panels use their
 * own Icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Controls
{
  /// <summary>
  /// Summary description for BorderStatusBar.
  /// </summary>
  public class BorderStatusBar : StatusBar
  {
    private static StringFormat   _sf;

    static BorderStatusBar()
    {
      // A single format is shared by all bars. It keeps text on one line, trims long text with an
      // ellipsis and centers it vertically.
      _sf = new StringFormat (StringFormatFlags.NoWrap);
      _sf.Trimming = StringTrimming.EllipsisPath;
      _sf.LineAlignment = StringAlignment.Center;
    }

    public BorderStatusBar()
    {
      _bstyle = Border3DStyle.Flat;
      // Two extra pixels of height make room for the panel borders.
      Height += 2;
    }

    public Border3DStyle BorderStyle
    {
      get { return _bstyle; }
      set
      {
        _bstyle = value;
        Invalidate();
      }
    }

    private Icon GetIcon(StatusBarDrawItemEventArgs ev)
    {
      ApplicationBusyPanel   panel;

      panel = ev.Panel as ApplicationBusyPanel;
      if (panel == null)
        return ev.Panel.Icon;
      // Lets the busy panel choose its frame and record its bounds for later repaints.
      return panel.GetIcon (ev);
    }

    protected override void OnDrawItem(StatusBarDrawItemEventArgs ev)
    {
      Rectangle   r;

      r = ev.Bounds;
      r.Width -= 1;

      // Inset the rectangle so the last one doesn't get chopped off
      int   index = -1;

      // Leaves index at Panels.Count - 1, the index of the last panel, or -1 when there are none.
      foreach (StatusBarPanel p in this.Panels)
      {
        index++;
      }


      if (SizingGrip == true)
      {
        if (ev.Index == index)
        {
          // With a sizing grip, the last panel loses 3 more pixels so its border stays clear of
          // the grip.
          r.Width -= 3;
        }
      }
      ControlPaint.DrawBorder3D (ev.Graphics, r, _bstyle);
      // Insets the content area inside the border. For example, bounds of 100×20 become 99 wide
      // before the border and then 97×18 starting 2 pixels in and 1 pixel down.
      r.X += 2;
      r.Width -= 2;
      r.Y += 1;
      r.Height -= 2;

      Icon    icon;

      icon = GetIcon (ev);
      if (icon != null)
      {
        int     y;
        int     x;
        // Centers the icon vertically: with an inner height of 18 and a 16-pixel icon, y is r.Y +
        // 1.
        y = r.Y + (r.Height - icon.Height)/2;
        ev.Graphics.DrawIcon (icon, r.X, y);
        // Text starts 2 pixels past the icon.
        x = 2 + icon.Width;
        r.X += x;
        r.Width -= x;
      }

      if (ev.Panel.Text != null)
      {
        Brush   b;
        b = new SolidBrush (ev.ForeColor);
        ev.Graphics.DrawString (ev.Panel.Text, ev.Font, b, r, _sf);
        b.Dispose();
      }

      // The base call still raises the DrawItem event after the custom drawing.
      base.OnDrawItem (ev);
    }

    #region Fields
    private Border3DStyle   _bstyle;
    #endregion
  }
}
