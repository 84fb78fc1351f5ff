using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Icons {

	/// <summary>
	/// Loader for Icon-Resources
	/// </summary>
	internal class IconLoader {


		/// <summary>
		/// Loads an icon by name.
		/// </summary>
		/// <param name="name">Name of the icon</param>
		/// <returns>Icon or null</returns>
		internal static Icon LoadIcon(string name) {
			Icon icon = null;
			Type type = typeof(IconLoader);
			try {
				// Resolves the name relative to the namespace of IconLoader, so a bare file name
				// finds a resource in the same folder. A null stream means no such resource and
				// yields null rather than an exception.
				Stream istream = type.Assembly.GetManifestResourceStream(type, name);
				if (istream != null) {
					icon = new Icon(istream);
				}
			}
			catch (Exception) {
				// skip - icon not found
			}
			// Null on a missing resource or one that cannot be decoded as an icon; callers must
			// check.
			return icon;
		}

		/// <summary>
		/// Loads an image by name.
		/// </summary>
		/// <param name="name">Name of the icon</param>
		/// <returns>Image or null</returns>
		internal static Image LoadImage(string name) {
			Image image = null;
			Type type = typeof(IconLoader);
			try {
				Stream istream = type.Assembly.GetManifestResourceStream(type, name);
				if (istream != null) {
					image = new Bitmap(istream);
				}
			}
			catch (Exception) {
				// skip - image not found
			}
			return image;
		}

		/// <summary>
		/// Loads a list of images by name.
		/// </summary>
		/// <param name="names">Names of the images</param>
		/// <returns>Imaglist or create one</returns>
		internal static ImageList LoadImages(ICollection names) {
			ImageList list = new ImageList();
			foreach (string name in names) {
				// Each name adds exactly one image, real or placeholder, so image indices stay
				// aligned with the order of names.
				IconLoader.LoadImage(name,list);
			}
			return list;
		}

		/// <summary>
		/// Loads an image by name.
		/// </summary>
		/// <param name="name">Name of the image</param>
		/// <param name="list">Imagelist to add the image to</param>
		internal static void LoadImage(string name, ImageList list) {
			Image image = IconLoader.LoadImage(name);
			if (image != null) {
				list.Images.Add(image);
				return;
			}

			// create a fail image
			int w = list.ImageSize.Width;
			int h = list.ImageSize.Height;

			image = new Bitmap(w,h);
			Graphics gc = Graphics.FromImage(image);
			gc.Clear(Color.White);

			// draw a red cross (X)
			gc.DrawLine(Pens.Red,0,0,w-1,h-1);
			gc.DrawLine(Pens.Red,w-1,0,0,h-1);

			list.Images.Add(image);
		}

		/// <summary>
		/// Loads an image strip by name
		/// </summary>
		/// <param name="imageName">Name of the image</param>
		/// <param name="size"></param>
		/// <param name="transpPixel"></param>
		/// <returns></returns>
		public static ImageList LoadBitmapStrip(string imageName,Size size,Point transpPixel) {

			ImageList list = new ImageList();
			// Set before AddStrip, because the strip is split into images of this width; a 64x16
			// bitmap with size 16x16 gives four images.
			list.ImageSize = size;

			Type type = typeof(IconLoader);
			try {
				// Unlike LoadIcon, this uses a fully qualified resource name, so imageName must
				// include the file extension exactly as it was embedded.
				Stream strm = type.Assembly.GetManifestResourceStream("Drareno.Icons."+ imageName);
				Bitmap bitmap = new Bitmap(strm);
				// The colour at transpPixel becomes transparent throughout the strip; the point
				// must lie inside the bitmap or GetPixel throws, and the list comes back empty.
				Color col = bitmap.GetPixel(transpPixel.X,transpPixel.Y);
				bitmap.MakeTransparent(col);

				list.Images.AddStrip(bitmap);
			}
			catch (Exception e) {
				Drareno.Services.Logger.LogError(null,"IconLoader.LoadBitmapStrip","name="+imageName,e);
			}
			// On any failure the error is logged and an empty list is still returned, never null.
			return list;
		}

		private IconLoader() {
		}
	}
}
