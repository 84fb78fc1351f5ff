using System.Drawing;

namespace Drareno.Applic
{
	/// <summary>
	/// The settings shared by all service views, read from DefaultViewProperties.xml in the
	/// user directory (written there with these values when missing).
	/// </summary>
	public class DefaultProperties : ServiceProperties
	{
		/// <summary>
		/// Two-letter language of the views; empty means the installed UI language.
		/// </summary>
		public string DefaultLanguage = "";
		public bool MenuItemIcons = true;
		public Size DefaultWindowSize = new Size(640, 480);
		public int MinimumWindowWidth = 200;
		/// <summary>
		/// Ask whether to create a text resource file for a view that has none.
		/// </summary>
		public bool CreateTextResourceFile = false;

		public DefaultProperties()
		{
		}
	}
}
