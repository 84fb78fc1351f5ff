using Drareno.Plotting;
using Drareno.Alias;
using Drareno.Collections;

using XmlElem=System.Xml.XmlElement;

namespace Drareno.Drawing
{
	/// <summary>
	/// Can display results and tables (of type drareno.collections.Table).
	/// </summary>
	public interface ITableFrame : IPageRef, IFrame
	{
		/// <summary>
		/// Frame holding a Table laid out by AutoLayout.
		/// </summary>
		Table  Table  {get;}
		TableAutoLayout AutoLayout {get; set;}
		/// <summary>
		/// Adds a row or column of the given size.
		/// </summary>
		Row    AddRow(float height);
		Column AddColumn(float width);
	}
		
}
