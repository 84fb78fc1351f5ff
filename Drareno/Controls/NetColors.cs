using System.Drawing;

namespace Drareno.Controls
{
	/// <summary>
	/// Text colours of the MagicTextBox for valid and invalid input.
	/// </summary>
	public class NetColors
	{
		public static Color ValidText
		{
			get { return SystemColors.WindowText; }
		}

		public static Color InvalidText
		{
			get { return Color.Red; }
		}

		private NetColors()
		{
		}
	}
}
