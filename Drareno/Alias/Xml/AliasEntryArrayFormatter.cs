/*
 * Serializes an AliasEntry array as one AliasEntryArray element whose children are the entries,
 * each written and read back through XmlFormatter. On parse the array length therefore equals the
 * child count.
 */
using Drareno.Alias;
using Drareno.Xml;
using Drareno.Xml.Formatter.Collections;
using System.Xml;

namespace Drareno.Alias.Xml
{
	/// <summary>
	/// Summary description for AliasEntryArrayFormatter.
	/// </summary>
	public class AliasEntryArrayFormatter : ArrayFormatter
	{
		public AliasEntryArrayFormatter() :  base()
		{
			SetType(typeof(AliasEntry[]));
		}

  		public override string FormatName
		{
			get { return "AliasEntryArray"; }
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			XmlElement elt = doc.CreateElement(FormatName);
			node.AppendChild(elt);
			AliasEntry[] entries = (AliasEntry[])obj;
			for(int i = 0; i < entries.Length; i++) 
				XmlFormatter.Format(doc, elt, entries[i]);
		}

		public override object Parse(XmlElement elt)
		{
			int len = elt.ChildNodes.Count;
			AliasEntry[] entries = new AliasEntry[len];
			for(int i = 0; i < len; i++)
			{
				// Each child node is cast to XmlElement, so the element may hold only element
				// children, such as those Format writes.
				XmlElement child = (XmlElement) elt.ChildNodes[i];
				entries[i] = (AliasEntry) XmlFormatter.Parse(child);		
			}
			return entries;
		}
	}
}
