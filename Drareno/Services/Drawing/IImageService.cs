using System.Drawing;

using Drareno.Util;
using Drareno.Services;
using Drareno.Services.Serial;

namespace Drareno.Services.Drawing
{
	/// <summary>
	/// IService interface ImageServices collects a set of images
	///  to be used in SVGView or GraphicView. Set may be filled
	///  with a list of special images, a list of images from a directory.
	/// </summary>
	public interface IImageService: IEnvService
	{
		/// <summary>
		/// Images are looked up by name; SearchPath resolves names to files.
		/// </summary>
		Image this[string name] {get; set;}
		Image Default {get;}
		Image Empty {get;}
		Image CompanyLogo {get;}
		Image BadPicture {get;}
		Image NotFound {get;}
		SearchPath SearchPath { get; }

		void Clear();
		/// <summary>
		/// Adds a file shortcut for later image lookup; returns false when refused.
		/// </summary>
		bool AddShortcut(string name, string file);

		string ToName(Image im);
		/// <summary>
		/// ToFullName gives the file name behind an image, ToName its short name.
		/// </summary>
		string ToFullName(Image im);
		Image FromName(string name);
		Image Get(string name);
		/// <summary>
		/// Registers an image by file name rather than by loaded image.
		/// </summary>
		void Set(string name, string fileName);
		void Set(string name, Image image);
	}
}
