/*
 * Lets the user choose a color by the name the shared color service knows it by, with a blank
 * entry standing for Color.Empty. Checking validity also selects the color that the typed text
 * resolves to.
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
    /// <summary>Provides a container combo box for a <see cref="System.Drawing.Color"/> object type.</summary>
    public class ColorCombo : ContainerCombo
    {
        static readonly IColorService _colors = Drareno.Drawing.ColorContainer.Instance;

        /// <summary>Constructs a <see cref="ColorCombo"/>.</summary>
        public ColorCombo()
        {
        }

        /// <summary>The selected color, or returns Color.Empty.</summary>
        public Color Color
        {
            get { string name = this.SelectedItem as string;
                  Color color = Color.Empty;
                  if (name != null && name.Length > 0)
                       color = _colors[name];
                  return color; }
            // Color is a value type, so Color.Empty goes to the service like any other color, and
            // whatever name it returns is selected.
            set { string name = _colors.ToName(value);
                  if (name != null && !this.Items.Contains(name))
                        this.Items.Add(name);
                  this.SelectedItem = name; }
        }

        protected override bool Valid
        {
            get { string name = this.Text;
                  Color color = _colors[name];
                  // Text that resolves to an empty color is still accepted when it is blank or
                  // literally "Empty". Any other text that does not resolve is rejected.
                  bool valid = (!ColorContainer.IsEmpty(color) || name == "Empty" || name == "");
                  this.Color = color;
                  return valid; }
        }

        protected override void Init()
        {
            Color curr = this.Color;
            this.Items.Clear();
            this.Items.Add("");  // handles empty color (our invalid color)
            foreach (string name in _colors.GetKeyList())
                this.Items.Add(name);
            this.Color = curr;
        }
    }
}
