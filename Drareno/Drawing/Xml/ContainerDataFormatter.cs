using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml
{
	/// <summary>
	/// Summary description for ContainerDataFormatter.
	/// </summary>
	public class ContainerDataFormatter : XmlGenericFormatterAbstr
	{
		/// <summary>
		/// Registers ContainerData with the generic property-based formatter.
		/// </summary>
		public ContainerDataFormatter() : base()
		{
			SetType(typeof(ContainerData));
		}
	}
}
