/*
 * Loads icons and bitmaps that are embedded as manifest resources in the assembly holding
 * IconLoader, looking each name up within IconLoader's namespace. The single loaders return null
 * when the resource is missing or cannot be decoded, since every exception is swallowed.
 * LoadImages builds an ImageList from a collection of names. Any name that fails gets a
 * placeholder of the list's image size, so image indexes still follow the order of the names.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Drareno.Icons
{
   class IconLoader
   {
        internal static Icon LoadIcon(string name)
        {
            Icon icon = null;
            Type thisType = typeof(IconLoader);

            try
            {
                // The Type overload prefixes the name with IconLoader's namespace, and yields null
                // when no resource of that name exists.
                Stream stream = thisType.Module.Assembly.GetManifestResourceStream(thisType, name);
                if (stream != null)
                    icon = new Icon(stream);
            }
            catch (Exception e) { }
            
            return icon;
        }

        internal static Image LoadImage(string name)
        {
            Image image = null;
            Type thisType = typeof(IconLoader);

            try
            {
                Stream stream = thisType.Module.Assembly.GetManifestResourceStream(
                    thisType, name);
                
                if (stream != null)
                    image = new Bitmap(stream);
            }
            catch (Exception e) { }

            return image;
        }

        internal static ImageList LoadImages(ICollection names)
        {
            ImageList list = new ImageList();

            // Each element is cast to string, so a non-string element in the collection throws
            // InvalidCastException here.
            foreach (string name in names)
            {
                LoadImage(name, list);
            }

            return list;
        }

        internal static void LoadImage(string name, ImageList list)
        {
            Image image = LoadImage(name);

            // A failed load still adds an image, so the next name keeps the index it would have
            // had.
            if (image != null)
                list.Images.Add(image);
            else
            {
                int width = list.ImageSize.Width;
                int height = list.ImageSize.Height;

                // Placeholder of the list's ImageSize: white with a red X drawn corner to corner,
                // e.g. (0,0)-(15,15) and (15,0)-(0,15) for the default 16x16 size.
                image = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(image);
                g.Clear(Color.White);
                g.DrawLine(Pens.Red, 0, 0, width - 1, height - 1);
                g.DrawLine(Pens.Red, width - 1, 0, 0, height - 1);
                list.Images.Add(image);
            }
        }

        private IconLoader()
        {
        }
   }
}
