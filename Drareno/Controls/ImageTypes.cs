using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Drawing.Design;
using System.Xml.Serialization;


namespace Drareno.Controls
{
	/// <summary>
	/// Configures supported image formats.
	/// </summary>
	public class ImageTypes
	{
		#region public static items
		/// <summary>
		/// Gets the array of names describing the supported image types.
		/// </summary>
		public static string[] ImageFormats { get { return FORMATS; }}

		/// <summary>
		/// Gets the array of supported extensions for graphical image files.
		/// </summary>
		public static string[] ImageExtensions { get { return EXTENSIONS; }}

		/// <summary>
		/// Gets the string suitable for <see cref="FileDialog.Filter"/> to call system 
		/// common dialogs.
		/// </summary>
		public static string FilterString
		{
			get
			{
				// Built once on first access and then cached in _filter.
				if (_filter == null)
				{
					StringBuilder buff = new StringBuilder();
					for (int i = 0; i < FORMATS.Length; i++)
					{
						// The filter alternates description and pattern with '|', so the first
						// pair is "Graphics Interchange Format (*.gif)|*.gif".
						if (i>0) buff.Append('|');
						buff.Append(FORMATS[i]);
						buff.Append("|*");
						buff.Append(EXTENSIONS[i]);
					}
					_filter = buff.ToString();
				}
				return _filter;
			}
		}
		#endregion

		#region private static items
		/// <summary>
		/// FORMATS and EXTENSIONS are read in parallel by index. They must keep the same length and
		/// order, or descriptions pair with the wrong patterns or indexing throws.
		/// </summary>
		private static string[] FORMATS = 
			{
				"Graphics Interchange Format (*.gif)",
				"Windows Bitmap (*.bmp)",
				"JPEG File Interchange Format (*.jpg)",
				"Portable Network Graphics (*.png)",
				"Tagged Image File Format (*.tif)"
			};

		/// <summary>
		/// Each extension includes its leading dot, so "*" + ".gif" gives "*.gif".
		/// </summary>
		private static string[] EXTENSIONS =
			{
				".gif",
				".bmp",
				".jpg",
				".png",			
				".tif"
			};
		private static string _filter;
		#endregion
	}
}
