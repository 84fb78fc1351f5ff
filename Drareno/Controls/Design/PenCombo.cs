/*
 * Lets the user pick or type the name of a pen registered in the shared pen service, and converts
 * between that name and a Pen. The list is rebuilt from the service, starting with a blank entry.
 * The Pen property maps names through the service's FromName and ToName. Valid accepts blank text
 * or any name the service resolves.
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
    /// <summary>Provides a container combo box for a <see cref="System.Drawing.Pen"/> object type.</summary>
    public class PenCombo : ContainerCombo
    {
        static readonly IPenService _pens = Drareno.Drawing.PenContainer.Instance;

        /// <summary>Constructs a <see cref="PenCombo"/>.</summary>
        public PenCombo()
        {
        }

        /// <summary>The selected pen, or returns null.</summary>
        public Pen Pen
        {
            get { string name = this.SelectedItem as string;
                  Pen pen = null;
                  if (name != null && name.Length > 0)
                        pen = _pens.FromName(name);
                  return pen; }
            set { if (value != null)
                  {  string name = _pens.ToName(value);
                     if (name != null && !this.Items.Contains(name))
                        this.Items.Add(name);
                     this.SelectedItem = name;  }
                  else this.SelectedItem = ""; }
        }

        protected override bool Valid
        {
            get { string name = this.Text;
                  bool b = true;
                  if (name.Length > 0)
                  {  Pen pen = _pens.FromName(name);
                     if (pen != null)
                     {  string lName = _pens.ToName(pen);
                        // Typed text is replaced by the service's name for the pen; that name is
                        // added if missing and then selected, so Pen reads back the same pen.
                        this.Text = lName;  // correct the case
                        if (!this.Items.Contains(lName))
                           this.Items.Add(lName);
                        this.SelectedItem = lName;  }
                     b = (pen != null);  }
                  return b; }
        }

        protected override void Init()
        {
            Pen curr = this.Pen;
            this.Items.Clear();
            this.Items.Add("");  // handles null pen (our invalid color)
            foreach (string name in _pens.GetKeyList())
                this.Items.Add(name);
            this.Pen = curr;
        }
    }
}
