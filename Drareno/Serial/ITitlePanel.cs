/*
 * Read-write title and help text for a panel-like object.
 */
using System.Windows.Forms;

namespace Drareno.Serial
{
	public interface ITitlePanel
	{
		string Title
		{
			set;
			get;
		}

		string Help
		{
			set;
			get;
		}
	}
}
