/*
 * Page store keyed by int page numbers: pages are added as IPage objects, by format, layout and
 * size, as Hpgl pages or as containers, and InsertPage puts a page number or a file into a
 * container at a position.
 */
using Drareno.Drawing;

namespace Drareno.Services.Plotting
{
	public interface IPageDepository
	{
		int  GeneratePageNumber();
		bool IsValid(int pageNr);
		bool AddPage(int pageNr, IPage page);
		bool AddPage(int pageNr, string format, string layout, float width, float height);
		bool AddHpglPage(int pageNr);
		/// <summary>
		/// Hpgl commands come as a byte buffer that may be zipped, either appended or not.
		/// </summary>
		bool InsertHpglCmds(int pageNr, byte[] buffer, bool append, bool zipped);
		bool AddContainer(int pageNr, string format, string layout, float width, float height);
		bool InsertPage(int contNr, int pageNr, int position);
		bool InsertPage(int contNr, string fileName, int position);
		bool SetContainerProps(int contNr, int pageCount, bool rotateLeft);
		bool DelPage(int pageNr);
		bool DelAllPages();
		bool Sync(int pageNr, int tag);
		bool SelectPage(int pageNr, int tag);
		bool SetPageFormat(int pageNr, string format, string orient, float width, float height);
		bool SetPageMargins(int pageNr, float left, float right, float top, float bottom);
	}
}
