/*
 * Binds the inherited ViewPropsFormatter behavior to the RootSectionProps type through SetType and
 * adds nothing else.
 */
using Drareno.Forms;
using Drareno.Applic.Xml;
using Drareno.Xml;

namespace Drareno.Forms.Xml
{
	/// <summary>Canonical stuff.</summary>
	public class RootSectionPropsFormatter : ViewPropsFormatter
	{
		/// <summary>Constructor.</summary>
		public RootSectionPropsFormatter ()
		{
			SetType (typeof (RootSectionProps));
		}
	}
}
