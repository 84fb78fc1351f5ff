/*
 * Lets the user choose an image by name from two sources. One is the images already registered in
 * the shared image service; the other is the files on the service's search path that Get does not
 * resolve. As in the other combos, a blank entry stands for no image and is valid.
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
    /// <summary>Provides a container combo box for an <see cref="Image"/> object type.</summary>
    public class ImageCombo : ContainerCombo
    {
        static readonly IImageService _images = Drareno.Drawing.ImageContainer.Instance;

        /// <summary>Constructs a <see cref="ImageCombo"/>.</summary>
        public ImageCombo()
        {
        }

        /// <summary>The selected image, or returns null.</summary>
        public String ImageName
        {
            get { return this.SelectedItem as String;  }
            set { if (value == null) value = "";
                  Image image = _images.Get(value);
                  if (image != null)
                  {  string name = _images.ToName(image);
                     if (name != null && !this.Items.Contains(name))
                        this.Items.Add(name);
                     this.SelectedItem = name;  }
            }
        }

        protected override bool Valid
        {
            get { string name = this.Text;
                  Image image = null;
                  bool valid = true;
                  if (name.Length > 0)
                  {  image = _images.Get(name);
                     valid = (image != null);  }
                      // Text that resolves is rewritten to the service's name for the image. Blank
                      // or unknown text is passed on as an empty name.
                      ImageName = (image != null) ? _images.ToName(image) : "";
                  return valid;
                }
        }

        protected override void Init()
        {
            string lName = this.ImageName;
            this.Items.Clear();
            this.Items.Add("");  // handles empty image (our invalid color)
            // Each source is read in its own try block, so a failure while listing one is logged
            // and the other is still added.
            try { 
                foreach (string name in _images.GetKeyList())
                    this.Items.Add(name);
            }catch(Exception e) { Logger.LogError(this, "Init", "(1)", e); }
            try { 
                // Search-path entries are added only when Get returns null for that entry.
                foreach (string filename in _images.SearchPath.GetFullList())
                    if (_images.Get(filename) == null)
                        this.Items.Add(filename);
            }catch(Exception e) { Logger.LogError(this, "Init", "(2)", e); }
            this.ImageName = lName;
        }
    }
}
