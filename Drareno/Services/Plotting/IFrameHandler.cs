/*
 * Frame and shape settings keyed by a path string; UseFrame and DfnFrame take only the path, the
 * rest add one setting, and the Shape Context methods set text, number and image field properties.
 */
namespace Drareno.Services.Plotting
{
	public interface IFrameHandler
	{
		/// <summary>
		/// Frame Context, Level: 3 
		/// </summary>
		bool UseFrame(string path);
		bool DfnFrame(string path);
		bool SetClip(string path, bool clip);
		bool SetBorder(string path, string pen, string style, float rad);
		bool SetBackground(string path, string brush);
		/// <summary>
		/// Takes x, y, w, h, phi in the same order as IRect.Set.
		/// </summary>
		bool SetBox(string path, float x, float y, float w, float h, float phi);
		bool SetPadd(string path, float x, float y);
		bool SetSpace(string path, float left, float right, float top, float bottom);
		bool SetShadow(string path, float offset);
		bool SetAlign(string path, int align);

		/// <summary>
		/// Shape Context, Level: 4
		/// </summary>
		bool SetTextFldProp(string path, string font, float fontSize, string color, string style);
		bool SetNumFldProp(string path, int style, int digits);
		bool SetImgFldProp(string path, int imAlign, float imScale);
	}
}
