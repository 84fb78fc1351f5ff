/*
 * Extends the generic list formatter for StringCollection by writing the IgnoreCase flag as an
 * attribute on the written element and restoring it on parse.
 */
using System.Xml;

using Drareno.Collections;
using Drareno.Xml.Formatter.Collections; 



namespace Drareno.Collections.Xml
{
	/// <summary>
	/// Summary description for StringCollectionFormatter.
	/// </summary>
	public class StringCollectionFormatter : IListFormatter
	{
		public StringCollectionFormatter() : base()
		{
			SetType(typeof(StringCollection));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			StringCollection c = (StringCollection)obj;
			if(c.IgnoreCase)
			{
				// Relies on base.Format having appended the collection element last under node.
				XmlElement child = (XmlElement) node.LastChild;
				child.SetAttribute("IgnoreCase", c.IgnoreCase.ToString());
			}
		}

		public override object Parse(XmlElement elt)
		{
			StringCollection c = (StringCollection) base.Parse(elt);
			// Any non-empty attribute value turns IgnoreCase on.
			if(elt.GetAttribute("IgnoreCase").Length > 0)
			{
				c.IgnoreCase = true;
			}
			return c;
		}
	}
}
