/*
 * Writes a node tree recursively: each node becomes an element holding an Alias child, followed by
 * one nested element per child node. Parse reverses this, taking the Alias element as the node's
 * alias and every other child element as a nested node. NodeListFormatter only registers NodeList
 * with the list formatter.
 */
using Drareno.Alias;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml.Formatter.Collections;
using System.Xml;

namespace Drareno.Alias.Xml
{
	/// <summary>
	/// Summary description for AliasNodeFormatter.
	/// </summary>
	public class AliasNodeFormatter : XmlFormatterAbstr
	{
		public AliasNodeFormatter() : base()
		{
			SetType(typeof(AliasNode));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			AliasNode amn = (AliasNode) obj;
			XmlElement aelt = doc.CreateElement(FormatName);
			node.AppendChild(aelt);
			XmlFormatter.Append(doc, aelt, "Alias", amn.Alias);
			foreach(AliasNode amn2 in amn.Nodes)
			{
				Format(doc, aelt, amn2);
			}
		}

		public override object Parse(XmlElement elt)
		{
			// Built with the parameterless constructor, so the parsed node is not in design mode.
			AliasNode amn = new AliasNode();
			foreach(XmlElement subelt in elt.ChildNodes)
			{
				if(subelt.Name == "Alias")
				{
					amn.Alias = (IAlias) XmlFormatter.Extract(subelt, typeof(IAlias));
				}
				else
				{
					amn.Nodes.Add((AliasNode) Parse(subelt));
				}
			}
			return amn;
		}
	}


	public class NodeListFormatter : IListFormatter
	{
		public NodeListFormatter() : base()
		{
			SetType(typeof(NodeList));
		}
	}
}
