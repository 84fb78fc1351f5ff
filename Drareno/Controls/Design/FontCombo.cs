/*
 * Lets the user choose a font by a name registered in the shared font service, and keeps the
 * selection as a name string rather than a font object. The blank first entry stands for no font
 * and counts as valid.
 */
using System;
using System.Windows.Forms;
using Drareno;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Drawing;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a container combo box for an <see cref="FontInfo"/>
    /// object type.</summary>
    public class FontCombo : ContainerCombo
    {
        static readonly IFontService _fonts = Drareno.Drawing.FontContainer.Instance;

        /// <summary>Constructs a <see cref="FontCombo"/>.</summary>
        public FontCombo()
        {
        }

        /// <summary>The selected font, or returns null.</summary>
        public String FontName
        {
            get { return this.SelectedItem as String;  }
            // A name the service does not find leaves the current selection unchanged rather than
            // clearing it.
            set { if (value == null) value = "";
                  FontInfo info = _fonts.Get(value);
                  if (info != null)
                  {  string name = _fonts.ToName(info);
                     if (name != null && !this.Items.Contains(name))
                        this.Items.Add(name);
                     this.SelectedItem = name;  }
            }
        }

        protected override bool Valid
        {
            get { string name = this.Text;
                  FontInfo info = null;
                  bool valid = true;
                  if (name.Length > 0)
                  {  info = _fonts.Get(name);
                     valid = (info != null);  }
                      // Text that resolves is rewritten to the service's name for that font and
                      // selected. Blank or unknown text goes through the setter as an empty name.
                      FontName = (info != null) ? _fonts.ToName(info) : "";
                  return valid;
                }
        }

        protected override void Init()
        {
            string lName = FontName;
            this.Items.Clear();
            this.Items.Add("");  // handles blank, our invalid string
            foreach (string name in _fonts.GetKeyList())
                this.Items.Add(name);
            FontName = lName;
        }
    }
}
