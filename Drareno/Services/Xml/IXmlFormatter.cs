/*
 * A per-type plug-in: writes an object as a child of a given element and rebuilds it from one.
 */
using System;
using System.Xml;

namespace Drareno.Services.Xml
{
	/// <summary>
	/// Description of IXmlFormatter.
	/// </summary>
	public interface IXmlFormatter
	{
		Type FormatType{ get; }
		string FormatName{ get; }
		
		void Format(XmlDocument doc, XmlElement node, object obj);
		object Parse(XmlElement node);
	}
}
