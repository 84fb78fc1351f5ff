/*
 * Lets an object expose its set of message box descriptions.
 */
using System.Windows.Forms;

namespace Drareno.Serial
{
	public interface IMessageBoxContainer
	{
		MessageBoxInfo[] MessageBoxes {get;}
	}
}
