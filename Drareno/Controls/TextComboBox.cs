using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// A combo box of text items; base of the selector combos.
	/// </summary>
	public class TextComboBox : ComboBox
	{
	}
}
