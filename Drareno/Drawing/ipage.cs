/*
 * Page contract; since IPage is also an IFrame and IFrame is an IPageRef, every frame, a page
 * included, exposes a Page property.
 */
using Drareno.Alias;
using Drareno.Plotting;
using XmlElem=System.Xml.XmlElement;

namespace Drareno.Drawing 
{	
	/// <summary>
	/// Zusammenfassung für Page.
	/// </summary>

	public interface IPage : IPageRef, IFrame
	{
		PaperInfo PaperInfo {get; set; }		
		int PageNumber {get; set;}
		PageInfo PageInfo {get;}
		string DefaultFileName {get; }		
		string File {get; set; }	
		string Archive {get; set; }	
		DrawContext DrawContext {get; }
	}
}
