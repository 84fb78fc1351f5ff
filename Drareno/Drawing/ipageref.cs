/*
 * Gives access to an IPage through one read-only property.
 */
namespace Drareno.Drawing 
{
	public interface IPageRef
	{
		IPage Page {get; }
	}
}
