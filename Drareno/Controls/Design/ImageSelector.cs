/*
 * Pairs an ImageCombo with a button that opens a file dialog, so an image can be chosen either by
 * registered name or by browsing for a file. A file picked in the dialog is added to the image
 * service's search path under its name without extension, then selected in the combo. ImageChanged
 * is raised on the combo's selection changes and on each of its Validating events. ContentValid is
 * taken from the combo. The widths and inset are clamped at zero, and each change re-runs the
 * layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Drareno;
using Drareno.Drawing;
using Drareno.Services.Drawing;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a container combo box for an <see cref="Image"/> object type with buttons.</summary>
    public class ImageSelector : PanelBase
    {
        private int _comboWidth;
        private int _buttonWidth;
        private int _insets;
        private ImageCombo combo;
        private Button button;
        private EventHandler _imageChanged = null;
        private static IImageService _images = ImageContainer.Instance;

        /// <summary>Constructs a <see cref="ImageSelector"/>.</summary>
        public ImageSelector()
        {
            combo = new ImageCombo();
            button = new Button();

            combo.Text = "";
            combo.ContentValidChanged += new EventHandler(OnContentValidChanged);
            combo.SelectedIndexChanged += new EventHandler(OnSelectedImageChanged);
            // ContainerCombo runs its Valid check, which can change the selection, before the
            // Validating event is raised. This handler therefore sees the result, and it runs even
            // when validation was cancelled.
            combo.Validating += new CancelEventHandler(OnValidatingImage);
            button.Text = "...";
            button.FlatStyle = FlatStyle.Flat;
            button.Click += new EventHandler(OnSelectImage);

            this.Controls.Add(combo);
            this.Controls.Add(button);
            this.Font = Control.DefaultFont;
            base.TabStop = false;

            _comboWidth = 144;
            _buttonWidth = 32;
            _insets = 8;
            UpdateLayout();
        }

        /// <summary>Event is raised whenever <see cref="ImageSelector.Image"/> is changed.</summary>
        public event EventHandler ImageChanged
        {
            add{
                _imageChanged += value;}
            remove{
                _imageChanged -= value;}
        }

        #region Properties

        /// <summary>The desired width of the image name input as a width in screen units.</summary>
        public int NameComboWidth
        {
            get { return _comboWidth; }
            set { _comboWidth = Math.Max(value,0);  UpdateLayout(); }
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

        /// <summary>The selected image, or returns null.</summary>
        public string ImageName
        {
            get { return combo.ImageName; }
            set { combo.ImageName = value; }
        }

        /// <summary>A copy of the the selected image, or null.</summary>
        public Image Image
        {
            get { 
              // Looks the image up through the service on every read rather than caching it.
              return _images.Get(combo.ImageName); }
        }


        /// <summary>Gets whether the text in the combo box is valid.</summary>
        public override bool ContentValid
        {
            get {
              return combo.ContentValid;
            }
        }

        #endregion

        //-----------------------------------------------------------------

        protected virtual void OnImageChanged()
        {
            if (_imageChanged != null)
                _imageChanged(this, EventArgs.Empty);
        }

        //-----------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            combo.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            base.Dispose(disposing);
        }

        //-----------------------------------------------------------------

        private void UpdateLayout()
        {
            combo.Location = new Point(0,0);
            combo.Size = new Size(_comboWidth,22);
            // With the defaults, the button sits at x 152 and the panel is 184 wide and 25 high.
            int w = _comboWidth+_insets;
            button.Location = new Point(w,0);
            button.Size = new Size(_buttonWidth,24);
            w +=  _buttonWidth;
            this.Size = new Size(w,25);
        }

        //-----------------------------------------------------------------

        private void OnSelectImage(object sender, EventArgs e)
        {
          OpenFileDialog dlg = new OpenFileDialog();
          dlg.Title = "Select an Image...";
          dlg.Filter = ImageTypes.FilterString;
          dlg.DefaultExt = "gif";
          dlg.CheckFileExists = true;
          dlg.CheckPathExists = true;
          dlg.RestoreDirectory = false;
          dlg.Multiselect = false;
          // The dialog starts on the current image's file only when the search path maps its name
          // to a file that exists.
          string lookupName = _images.SearchPath.Lookup(combo.ImageName);
          if (File.Exists(lookupName))
              dlg.FileName = lookupName;
          // The owner is the enclosing form, or null when the top-level control is not a Form.
          DialogResult r = dlg.ShowDialog(this.TopLevelControl as Form);
          if (r == DialogResult.OK)
          {
          	  // The name is the file name without folder or extension; for example, a file picked
          	  // as logo.png is registered as logo.
          	  lookupName = Path.GetFileNameWithoutExtension(dlg.FileName);
              _images.SearchPath.Files.Add(lookupName, dlg.FileName);
              // When the name resolves and the selection moves, setting it raises ImageChanged
              // through SelectedIndexChanged.
              combo.ImageName = lookupName;
          }
          // The dialog is disposed whether or not a file was chosen.
          dlg.Dispose();
        }

        //-----------------------------------------------------------------

        private void OnSelectedImageChanged(object sender, EventArgs e)
        {
            this.OnImageChanged();
        }

        private void OnValidatingImage(object sender, CancelEventArgs e)
        {
            // Raised on every validation, even when the selected image did not change.
            this.OnImageChanged();
        }

    }
}
