/*
 * Loads icons and bitmaps from resources embedded in the assembly, looking each name up in the
 * namespace of IconLoader. A missing resource or unreadable data yields null rather than an
 * exception. LoadImages fills a new ImageList by calling the list-adding LoadImage overload once
 * per name. That overload adds a white placeholder with a red X whenever loading fails, so every
 * name gets exactly one image and indices follow the order of names.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Drareno.Icons
{
    internal class IconLoader
    {
        private IconLoader()
        {
        }

        internal static Icon LoadIcon(string name)
        {
            Icon result = null;

            Type type = typeof(IconLoader);
            // Any exception, such as invalid icon data, is swallowed and the method returns null.
            try
            {
                // The type-scoped overload looks up "Drareno.Icons." plus name, and returns null
                // when no such resource exists.
                Stream stream = type.Module.Assembly.GetManifestResourceStream(type, name);
                if (stream != null)
                {
                    result = new Icon(stream);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        internal static Image LoadImage(string name)
        {
            Image result = null;

            Type type = typeof(IconLoader);
            try
            {
                Stream stream = type.Module.Assembly.GetManifestResourceStream(type, name);
                if (stream != null)
                {
                    result = new Bitmap(stream);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        internal static ImageList LoadImages(ICollection names)
        {
            ImageList result = new ImageList();

            // Each element must be a string, or the foreach cast throws InvalidCastException.
            foreach (string name in names)
            {
                LoadImage(name, result);
            }

            return result;
        }

        internal static void LoadImage(string name, ImageList list)
        {
            Image image = LoadImage(name);
            if (image != null)
            {
                list.Images.Add(image);
            }
            else
            {
                // The placeholder matches the list's ImageSize; with the default 16x16, the lines
                // run from (0,0) to (15,15) and from (15,0) to (0,15), forming an X.
                int width = list.ImageSize.Width;
                int height = list.ImageSize.Height;

                image = new Bitmap(width, height);
                Graphics graphics = Graphics.FromImage(image);
                graphics.Clear(Color.White);
                graphics.DrawLine(Pens.Red, 0, 0, width - 1, height - 1);
                graphics.DrawLine(Pens.Red, width - 1, 0, 0, height - 1);
                list.Images.Add(image);
            }
        }
    }
}
