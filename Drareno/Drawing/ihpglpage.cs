/*
 * Page whose content is held as a single Commands string.
 */
namespace Drareno.Drawing 
{
	public interface IHpglPage : IPage
	{
		string Commands {get; set;}
	}
}
