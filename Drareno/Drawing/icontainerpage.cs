/*
 * Page holding other pages, reachable by index or array, with a layout area per page number.
 */
using System.Drawing;

namespace Drareno.Drawing 
{
	public interface IContainerPage : IPage
	{
		IPage this[int index] {get; set;}
		IPage[] Pages {get; }
		int PageCount {get; set;}
		bool RotateLeft {get; set;}

		bool Add(IPage page);
		bool Remove(IPage page);
		RectangleF GetLayoutArea(int pageNr);
	}
}
