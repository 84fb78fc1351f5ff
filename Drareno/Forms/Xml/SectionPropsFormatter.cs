/*
 * Binds the generic formatter base to SectionProps through SetType; the serialization itself comes
 * from the base.
 */
using Drareno.Forms;
using Drareno.Xml.Formatter;

namespace Drareno.Forms.Xml
{
	/// <summary>Canonical stuff.</summary>
	public class SectionPropsFormatter : XmlGenericFormatterAbstr
	{
		/// <summary>Constructor.</summary>
		public SectionPropsFormatter ()
		{
			SetType (typeof (SectionProps));
		}
	}
}
