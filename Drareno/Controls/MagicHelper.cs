using System.Drawing;

namespace Drareno.Controls
{
	/// <summary>
	/// Drawing helpers of the Magic controls.
	/// </summary>
	public class MagicHelper
	{
		/// <summary>
		/// The size of the text in the font, rounded up to whole pixels.
		/// </summary>
		public static Size GetTextSize(Graphics g, string text, Font font)
		{
			return Size.Ceiling(g.MeasureString(text, font));
		}

		private MagicHelper()
		{
		}
	}
}
