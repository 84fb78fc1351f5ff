using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml {
	/// <summary>XML formatter for IContainerData nested classes.</summary>
	public class MContainerDataFormatter : XmlGenericFormatterAbstr {
		public MContainerDataFormatter() : base() {
			// Registers this formatter for every class that implements IContainerData, such as the
			// marker registry data.
			SetType(typeof(IContainerData));
		}
	} // END class

} // END namespace
