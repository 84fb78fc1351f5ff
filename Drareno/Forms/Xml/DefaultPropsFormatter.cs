/*
 * Binds the inherited view-properties formatting to DockableForm.Properties through SetType and
 * adds no behavior of its own.
 */
using Drareno.Xml;

namespace Drareno.Forms.Xml
{
	/// <summary>Canonical stuff.</summary>
	public class DefaultPropsFormatter : Drareno.Applic.Xml.ViewPropsFormatter
	{
		/// <summary>Constructor.</summary>
		public DefaultPropsFormatter ()
		{
			SetType (typeof (DockableForm.Properties));
		}
	}
}
