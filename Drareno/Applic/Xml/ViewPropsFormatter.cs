/*
 * Configures a generic XML formatter to handle ServiceProperties objects.
 */
using Drareno.Xml.Formatter;

namespace Drareno.Applic.Xml {
	public class ViewPropsFormatter : XmlGenericFormatterAbstr {
		public ViewPropsFormatter()
		{
			this.SetType(typeof(ServiceProperties));
		}
	}
}
