/*
 * Extends the button formatter for TitleButton, writing and reading one extra State child element
 * on top of what ButtonFormatter handles.
 */
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;

namespace Drareno.Forms.Xml
{
	/// <summary>Canonical stuff.</summary>
	public class TitleButtonFormatter : ButtonFormatter
	{
		/// <summary>Constructor.</summary>
		public TitleButtonFormatter ()
		{
			SetType (typeof (TitleButton));
		}


		/// <summary>Overriden function to support 'IXmlObjectFormatter' interface.</summary>
		public override void Format (XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);
			// Relies on base.Format having appended the button's element as the node's last child;
			// State goes inside that element.
			XmlElement		elt = (XmlElement) node.LastChild;
			TitleButton		btn = (TitleButton) obj;
			XmlFormatter.Append (doc, elt, "State", btn.State);
		}

		/// <summary>Overriden function to support 'IXmlObjectFormatter' interface.</summary>
		public override object Parse (XmlElement elt)
		{
			TitleButton		btn = (TitleButton) base.Parse (elt);
			// State is optional: if it is absent, btn keeps whatever state base.Parse left it
			// with.
			XmlElement		subElt = elt["State"];
			if (subElt != null)
			{
				btn.State = (bool) XmlFormatter.Extract (subElt, typeof (bool));
			}
			return btn;
		}
	}
}
