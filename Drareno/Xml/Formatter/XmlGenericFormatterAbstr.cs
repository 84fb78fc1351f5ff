/*
 * Base for formatters that write an object member by member: the base class creates the element or
 * the instance, and XmlGenericFormatter fills in the members named by GetDefaultMembers.
 */
using System;
using System.Xml;
using System.Reflection;

namespace Drareno.Xml.Formatter
{
	public abstract class XmlGenericFormatterAbstr : XmlFormatterAbstr
	{

	#region Construction
		
		protected XmlGenericFormatterAbstr() : base()
		{}

	#endregion

	#region Virtual accessor

		public virtual string[] GetDefaultMembers(System.Type t)
		{
			return XmlGenericFormatter.GetDefaultMembers(t);
		}

	#endregion

	#region CustomFormatter Overrides
	
		public override void Format(
			XmlDocument doc, XmlElement node, object obj)
		{
			if (obj == null)
				return;

			base.Format( doc, node, obj);
			// Relies on base.Format having just appended the object's element as the node's last
			// child.
			XmlElement elt = (XmlElement)node.LastChild;
			
			XmlGenericFormatter.FormatGeneric(doc, elt, 
				obj, GetDefaultMembers(obj.GetType()) );
		}

		public override object Parse(XmlElement elt)
		{
			object result = base.Parse (elt);

			XmlGenericFormatter.ParseGeneric(elt, result);

			return result;
		}

	#endregion
	} // class

} // namespace
