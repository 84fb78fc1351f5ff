/*
 * Dialog that lets the user pick which toolbar buttons are visible and which side the toolbar
 * docks to. The caller assigns Buttons, which fills an owner-drawn list with the non-separator
 * buttons and copies each one's current visibility into the parallel checkedItems array. Clicks on
 * list rows and on the Select all box change only that array. The real buttons change only when
 * the caller invokes ApplySettings, which writes the checks back and tidies up separators;
 * LayoutStyle is read separately to get the dock side.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls
{
  public class ConfigToolBarBox : Form {
    private ListBox listBox;
    private CheckBox checkAll;
    private ComboBox layoutCombo;
    /// <summary>
    /// Check state for each list row, indexed the same way as listBox.Items. It is null until
    /// Buttons is set, so Buttons must be assigned before rows are drawn or ApplySettings runs.
    /// </summary>
    private bool[] checkedItems;
    /// <summary>
    /// True while UpdateCheckAll writes checkAll.CheckState. This makes OnCheckAllChanged ignore
    /// that change made in code, instead of copying it onto every row.
    /// </summary>
    private bool changeItem;

    public ConfigToolBarBox() {
      Button ok = new Button();
      Button cancel = new Button();
      listBox = new ListBox();
      checkAll = new CheckBox();
      Label layoutLabel = new Label();
      layoutCombo = new ComboBox();

      SuspendLayout();

      ok.Anchor = AnchorStyles.Bottom;
      ok.DialogResult = DialogResult.OK;
      ok.Location = new Point(28, 248);
      ok.Size = new Size(80, 28);
      ok.Name = "ok";
      ok.Text = "OK";

      cancel.Anchor = AnchorStyles.Bottom;
      cancel.DialogResult = DialogResult.Cancel;
      cancel.Location = new Point(156, 248);
      cancel.Size = new Size(80, 28);
      cancel.Name = "cancel";
      cancel.Text = "cancel";

      layoutLabel.Location = new Point(8, 8);
      layoutLabel.Size = new Size(72, 24);
      layoutLabel.Name = "layoutLabel";
      layoutLabel.Text = "Layout:";
      layoutLabel.TextAlign = ContentAlignment.MiddleLeft;

      layoutCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      layoutCombo.Location = new Point(88, 8);
      layoutCombo.Size = new Size(160, 24);
      layoutCombo.Name = "layoutCombo";
      layoutCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      // The combo holds the DockStyle values themselves, so LayoutStyle can cast SelectedItem
      // straight back; only these four sides are offered.
      layoutCombo.Items.Add(DockStyle.Top);
      layoutCombo.Items.Add(DockStyle.Left);
      layoutCombo.Items.Add(DockStyle.Right);
      layoutCombo.Items.Add(DockStyle.Bottom);
      layoutCombo.SelectedItem = DockStyle.Top;

      listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                       AnchorStyles.Left | AnchorStyles.Right;
      listBox.Location = new Point(8, 40);
      listBox.Size = new Size(240, 176);
      listBox.ItemHeight = 19;
      // Fixed-height owner drawing lets OnDrawListBoxItem paint a checkbox, an icon and a label in
      // each 19-pixel row.
      listBox.DrawMode = DrawMode.OwnerDrawFixed;
      listBox.DrawItem += new DrawItemEventHandler(OnDrawListBoxItem);
      // Rows are toggled on Click rather than through a check control; OnSelectListBox flips the
      // selected row.
      listBox.Click += new EventHandler(OnSelectListBox);

      checkAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
                        AnchorStyles.Right;
      checkAll.Location = new Point(12, 216);
      checkAll.Size = new Size(240, 24);
      checkAll.Name = "checkAll";
      checkAll.Text = "Select all";
      checkAll.AutoCheck = true;
      checkAll.CheckedChanged += new EventHandler(OnCheckAllChanged);

      Controls.Add(layoutLabel);
      Controls.Add(layoutCombo);
      Controls.Add(listBox);
      Controls.Add(checkAll);
      Controls.Add(ok);
      Controls.Add(cancel);

      AcceptButton = ok;
      CancelButton = cancel;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      AutoScale = false;
      AutoScaleBaseSize = new Size(5, 13);
      Size = new Size(264, 312);
      MinimumSize = new Size(264, 312);
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      StartPosition = FormStartPosition.CenterParent;
      Name = "ConfigToolBarBox";
      Text = "Configure Toolbar...";

      ResumeLayout(false);
    }

    //---------------------[ Public Properties ]----------------------

    public ICollection Buttons {
      set {
        listBox.Items.Clear();
        // Separators are left out, so list indices match checkedItems but not positions in the
        // passed collection.
        foreach (ToolBarButton button in value)
          if (button.Style != ToolBarButtonStyle.Separator)
            listBox.Items.Add(button);
        checkedItems = new bool[listBox.Items.Count];
        int i = 0;
        foreach (ToolBarButton button in listBox.Items)
          checkedItems[i++] = button.Visible;
        UpdateCheckAll();
      }
    }

    public System.Windows.Forms.DockStyle LayoutStyle {
      get	{
        return (System.Windows.Forms.DockStyle)layoutCombo.SelectedItem;
      }
      set	{
        layoutCombo.SelectedItem = value;
      }
    }

    //-------------------------[ Implementation ]--------------------------

    public bool ApplySettings(ICollection buttons) {
      // The first pass writes each row's check onto its button and counts the checked ones.
      int index = 0;
      int count = 0;
      foreach (ToolBarButton button in listBox.Items) {
        bool check = checkedItems[index++];
        button.Visible = check;
        if (check) count++;
      }

      // Hides separators that come first, that follow another separator or that end the bar.
      // Example: Sep, A (unchecked), Sep, B, Sep. Both leading separators are hidden because no
      // visible button comes before them. The third stays visible after B, then the check after
      // the loop hides it, leaving only B.
      ToolBarButton last = null;
      foreach (ToolBarButton button in buttons) {
        if (button.Style == ToolBarButtonStyle.Separator)
          button.Visible = (last != null) &&
                           (last.Style != ToolBarButtonStyle.Separator);
        if (button.Visible)
          last = button;
      }
      if ((last != null) && (last.Style == ToolBarButtonStyle.Separator))
        last.Visible = false;

      // False means the user unchecked every button.
      return count > 0;
    }

    //-------------------------[ Event Handlers ]-------------------------

    private void OnDrawListBoxItem(object sender, DrawItemEventArgs e) {
      // A negative index arrives when there is no item to draw.
      if (e.Index < 0) return;
      ToolBarButton button = listBox.Items[e.Index] as ToolBarButton;
      IconMenuItem item = button.Tag as IconMenuItem;

      Graphics g = e.Graphics;
      Pen pen = (e.State & DrawItemState.Focus) != 0 ?
        SystemPens.GrayText : new Pen(listBox.BackColor);
      g.DrawRectangle(pen, e.Bounds);
      // Centres the 12-pixel box in the row; with 19-pixel rows, y = top + 3.
      int y = e.Bounds.Y + (e.Bounds.Height - 12) / 2;
      int x = e.Bounds.X + 2;
      g.DrawRectangle(Pens.Black, x, y, 12, 12);
      if (checkedItems[e.Index]) {
        g.TranslateTransform(x, y);
        g.FillPolygon(Brushes.Black, CHECK_POLY);
        g.TranslateTransform(-x, -y);
      }
      if (item != null && item.Image != null)
        g.DrawImage(item.Image, x + 18, y, 16, 16);

      Brush brush = new SolidBrush(listBox.ForeColor);
      // The label starts 42 pixels in, past the checkbox and the 16-pixel icon drawn at x + 18.
      Rectangle rect = new Rectangle(e.Bounds.X + 22 + 12 + 8, e.Bounds.Y,
                                     e.Bounds.Width - 22 - 12 - 8, e.Bounds.Height);
      StringFormat format = new StringFormat();
      format.LineAlignment = StringAlignment.Center;
      // The button's tooltip text serves as its label.
      g.DrawString(button.ToolTipText, e.Font, brush, rect, format);
      brush.Dispose();
    }

    private void OnSelectListBox(object sender, EventArgs e) {
      int i = listBox.SelectedIndex;
      if (i < 0) return;
      checkedItems[i] = !checkedItems[i];
      // Only the toggled row is repainted.
      Rectangle rect = listBox.GetItemRectangle(i);
      listBox.Invalidate(rect);
      UpdateCheckAll();
    }

    private void OnCheckAllChanged(object sender, EventArgs e) {
      if (changeItem) return;

      int count = listBox.Items.Count;
      // Copies the box's new checked value onto every row, then repaints the whole list.
      for (int i = 0; i < count; i++)
        checkedItems[i] = checkAll.Checked;
      listBox.Invalidate();
    }

    //-------------------------[ Private Utilites ]-------------------------

    private void UpdateCheckAll() {
      // With count 5 and 2 checked the box shows Indeterminate; 0 checked gives Unchecked and 5
      // gives Checked.
      changeItem = true;
      int count = listBox.Items.Count;
      int visibleCount = 0;
      for (int i = 0; i < count; i++)
        if (checkedItems[i]) visibleCount++;
      checkAll.CheckState = visibleCount == 0 ? CheckState.Unchecked :
                            visibleCount == count ? CheckState.Checked :
                            CheckState.Indeterminate;
      changeItem = false;
    }

    /// <summary>
    /// Outline of the check mark, in coordinates relative to the box's top-left corner;
    /// OnDrawListBoxItem translates to the box before filling it.
    /// </summary>
    private static readonly Point[] CHECK_POLY = new Point[] {
      new Point(3, 5), new Point(3, 8), new Point(5, 10), new Point(10, 5), new Point(10, 2), new Point(5, 7)
    };

  }

}
