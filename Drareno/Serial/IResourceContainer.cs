/*
 * Exposes a resource dictionary and a call that refreshes it.
 */
using System.Collections;
using System.Windows.Forms;

namespace Drareno.Serial
{
	public interface IResourceContainer
	{
		IDictionary Resources { get; }

		void UpdateResources();
	}
}
