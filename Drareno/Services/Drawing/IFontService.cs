using System.Drawing;

using Drareno.Drawing;

namespace Drareno.Services.Drawing
{
	/// <summary>
	/// IService interface FontServices
	///  - dimensions of standard-Font and abs/rel length
	/// </summary>
	public interface IFontService: IEnvService
	{
		/// <summary>
		/// Named fonts are held as FontInfo rather than Font.
		/// </summary>
		FontInfo this[string name] {get; set;}

		/// <summary>
		/// System Default Font
		/// </summary>
		Font DefaultFont { get; }
		/// <summary>
		/// A, B and T are further predefined font entries alongside Default.
		/// </summary>
		FontInfo Default { get; }
		FontInfo A { get; }
		FontInfo B { get; }
		FontInfo T { get; }

		FontInfo FromName(string name);
		string ToName(FontInfo info);
		string ToName(Font font);
		FontInfo Get(string name);
		/// <summary>
		/// Defines a named font from a text description.
		/// </summary>
		void Set(string name, string desc);
		void Set(string name, Font font);
		void Set(string name, FontInfo info);
		void Set(string name, string family, FontStyle style);
	}
}
