/*
 * Combines a font name combo, a non-negative size box and a button that opens the system font
 * dialog into one input that produces a Font. Sizes are kept in millimetres: incoming fonts are
 * converted by GetFontSize, and fonts handed to the dialog are copied in millimetre units.
 * SelectedFont joins the combo's name and the box's number through the font service. ContentValid
 * requires both inputs to be valid. The three widths and the inset are clamped at zero, and every
 * change re-runs the horizontal layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Drawing;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a container combo box for an <see cref="FontInfo"/> object type with font size input.</summary>
    public class FontSelector : PanelBase
    {
        /// <summary>
        /// Equals 10 × 25.4 / 72, the point-to-millimetre factor that GetFontSize uses, applied to
        /// a size of 10.
        /// </summary>
        const float DEFAULT_FONTSIZE = 3.5277777778f;

        private int _comboWidth;
        private int _boxWidth;
        private int _buttonWidth;
        private int _insets;

        private FontCombo combo;
        private MagicTextBox box;
        private Button button;

        private static IFontService _fonts = Drareno.Drawing.FontContainer.Instance;

        private static float GetFontSize(Font f)
        {
            if (f == null)
                return 0;
            // Any unit other than millimetres is converted with the point factor 25.4 / 72; for
            // example, a size of 12 gives about 4.23.
            if (f.Unit != GraphicsUnit.Millimeter)
                return f.Size * 25.4f / 72.0f;
            return f.Size;
        }

        private static Font CopyFont(Font f)
        {
            if (f == null)
                return null;
            // Keeps family and style but re-expresses the size in millimetres, so the dialog and
            // SelectedFont both see the same unit.
            return new Font(f.FontFamily, GetFontSize(f), f.Style, GraphicsUnit.Millimeter);
        }

        /// <summary>Constructs a <see cref="FontSelector"/>.</summary>
        public FontSelector()
        {
            combo = new FontCombo();
            box = new MagicTextBox();
            button = new Button();

            combo.Text = "";
            combo.ContentValidChanged += new EventHandler(OnContentValidChanged);
            // The box domain rejects negative sizes; no upper limit is set.
            box.Domain = TextBoxDomain.Real_nonNegative;  // no range
            box.Precision = 1;
            box.Number = DEFAULT_FONTSIZE;
            box.TextAlign = HorizontalAlignment.Right;
            box.ContentValidChanged += new EventHandler(OnContentValidChanged);
            button.Text = "...";
            button.FlatStyle = FlatStyle.Flat;
            button.Click += new EventHandler(OnSelectFont);

            this.Controls.Add(combo);
            this.Controls.Add(box);
            this.Controls.Add(button);
            this.Font = Control.DefaultFont;
            base.TabStop = false;

            _comboWidth = 144;
            _boxWidth = 48;
            _buttonWidth = 32;
            _insets = 10;
            UpdateLayout();
        }

        #region Properties

        /// <summary>The desired width of the font name input as a width in screen units.</summary>
        public int NameComboWidth
        {
            get { return _comboWidth; }
            set { _comboWidth = Math.Max(value,0);  UpdateLayout(); }
        }

        /// <summary>The desired width of the size input as a width in screen units.</summary>
        public int SizeBoxWidth
        {
            get { return _boxWidth; }
            set { _boxWidth = Math.Max(value,0);  UpdateLayout(); }
        }

        /// <summary>The desired width of the select button as a width in screen units.</summary>
        public int ButtonWidth
        {
            get { return _buttonWidth; }
            set { _buttonWidth = Math.Max(value,0);  UpdateLayout(); }
        }

        /// <summary>The desired spacing between controls as a width in screen units.</summary>
        public int Insets
        {
            get { return _insets; }
            set { _insets = Math.Max(value,0);  UpdateLayout(); }
        }

        /// <summary>Returns the selected font, or null if there is no valid selection.</summary>
        public Font SelectedFont
        {
            get { Font font = null;
                  FontInfo info = _fonts.FromName(combo.FontName);
                  double s = box.Number;
                  // No font is built when the name is unknown or the size box holds NaN.
                  if (info != null && !double.IsNaN(s))
                        font = info.ToFont((float)s);
                  return font; }
            set { if (value != null)
                  {  combo.FontName = _fonts.ToName(value);
                     box.Number = GetFontSize(value);  }
                  else { combo.FontName = "";
                         // Clearing sets an empty name and size 0 rather than leaving the previous
                         // values.
                         box.Number = 0;  }
            }
        }

        /// <summary>Gets whether the text in the combo box and the size box is valid.</summary>
        public override bool ContentValid
        {
            get { return combo.ContentValid && box.ContentValid; }
        }

        #endregion

        //-----------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            combo.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            box.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            base.Dispose(disposing);
        }

        //-----------------------------------------------------------------

        private void UpdateLayout()
        {
            combo.Location = new Point(0,0);
            combo.Size = new Size(_comboWidth,22);
            // With the default widths, the x positions are 0, 154 and 212, and the panel ends up
            // 244 wide and 25 high.
            int w = _comboWidth+_insets;
            box.Location = new Point(w,0);
            box.Size = new Size(_boxWidth,22);
            w += _boxWidth+_insets;
            button.Location = new Point(w,0);
            button.Size = new Size(_buttonWidth,24);
            w +=  _buttonWidth;
            this.Size = new Size(w,25);
        }

        //-----------------------------------------------------------------

        private void OnSelectFont(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            Font f = this.SelectedFont;
            // The dialog opens on the current selection only when one resolves.
            if (f != null)
                dlg.Font = CopyFont(f);
            if (DialogResult.OK == dlg.ShowDialog())
            {
                this.SelectedFont = CopyFont(dlg.Font);
                string fontName = _fonts.ToName(dlg.Font);
                // Stores the dialog font under its service name, using the service's own lookup of
                // that name as the value.
                _fonts.Set(fontName, _fonts.FromName(fontName));
            }
            // The dialog is disposed whether or not the user confirmed.
            dlg.Dispose();
        }
    }
}
