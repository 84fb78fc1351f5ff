/*
 * Lets the user pick or type the name of a brush registered in the shared brush service, and
 * converts between that name and a Brush object. Init refills the list from the service, starting
 * with a blank entry. The Brush property maps the selected name through the service. Valid checks
 * typed text against the service and, when the text resolves, replaces it with the service's own
 * spelling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Drareno;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Drawing;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a container combo box for a <see cref="Brush"/> object type.</summary>
    public class BrushCombo : ContainerCombo
    {
        /// <summary>
        /// One service instance is shared by every BrushCombo, so names registered elsewhere appear
        /// after the next Init.
        /// </summary>
        static readonly IBrushService _brushes = Drareno.Drawing.BrushContainer.Instance;

        /// <summary>Constructs a <see cref="BrushCombo"/>.</summary>
        public BrushCombo()
        {
        }

        /// <summary>The selected brush, or returns null.</summary>
        public Brush Brush
        {
            get { string name = this.SelectedItem as string;
                  Brush brush = null;
                  if (name != null && name.Length > 0)
                        brush = _brushes[name];
                  return brush; }
            // A null value leaves the current selection unchanged. A brush the service cannot name
            // selects null.
            set { if (value != null)
                  {  string name = _brushes.ToName(value);
                     if (name != null && !this.Items.Contains(name))
                        this.Items.Add(name);
                     this.SelectedItem = name;  }
            }
        }

        protected override bool Valid
        {
            get { string name = this.Text;
                  bool b = true;
                  if (name.Length > 0)
                  {  Brush brush = _brushes.FromName(name);
                     if (brush != null)
                     {  string lName = _brushes.ToName(brush);
                        this.Text = lName;  // correct the case
                        if (!this.Items.Contains(lName))
                           this.Items.Add(lName);
                        this.SelectedItem = lName;  }
                     b = (brush != null);  }
                  return b; }
        }

        protected override void Init()
        {
            Brush curr = this.Brush;
            this.Items.Clear();
            this.Items.Add("");  // handles null brush (our invalid color)
            foreach (string name in _brushes.GetKeyList())
                this.Items.Add(name);
            this.Brush = curr;
        }
    }
}
