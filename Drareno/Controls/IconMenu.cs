using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// A main or context menu whose IconMenuItems take their images from its image list.
	/// </summary>
	public interface IconMenu
	{
		ImageList ImageList { get; set; }
	}
}
