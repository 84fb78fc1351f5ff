/*
 * Loads icons and bitmaps stored as manifest resources, scoping each name by IconLoader's
 * namespace. A missing resource, or data that fails to load, yields null instead of an exception.
 * When an ImageList is being filled, such a name gets a white placeholder with a red cross, so
 * each name adds one image and list positions follow the order of the names.
 */
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections;

namespace Drareno.Icons {

    internal class IconLoader {

        internal static Icon LoadIcon(String name) {
            Icon icon = null;
            Type mytype = typeof(IconLoader);
            try {
                Stream stream = mytype.Module.Assembly.GetManifestResourceStream(mytype, name);
                if (stream != null) {
                    icon = new Icon(stream);
                }
            }
            catch (Exception) {
            }
            return icon;
        }

        internal static Image LoadImage(String name) {
            Image image = null;
            Type mytype = typeof(IconLoader);
            try {
                Stream stream = mytype.Module.Assembly.GetManifestResourceStream(mytype, name);
                if (stream != null) {
                    image = new Bitmap(stream);
                }
            }
            catch (Exception) {
            }
            return image;
        }

        /// <summary>
        /// Every element of names must be a String, or the foreach cast throws.
        /// </summary>
        internal static ImageList LoadImages(ICollection names) {
            ImageList images = new ImageList();
            foreach (String str in names) {
                LoadImage(str, images);
            }
            return images;
        }

        internal static void LoadImage(String name, ImageList list) {
            Image image = LoadImage(name);
            if (image != null) {
                list.Images.Add(image);
            }
            else {
                // The placeholder is drawn at the list's ImageSize, with both diagonals in red.
                int width = list.ImageSize.Width;
                int height = list.ImageSize.Height;
                image = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(image);
                g.Clear(Color.White);
                g.DrawLine(Pens.Red, 0, 0, width - 1, height - 1);
                g.DrawLine(Pens.Red, width - 1, 0, 0, height - 1);
                list.Images.Add(image);
            }
        }

        private IconLoader() {
        }
    }
}
