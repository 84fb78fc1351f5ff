using System;
using System.Xml;

namespace Drareno.Xml.Design
{
	/// <summary>
	/// Both enums are internal, so only this assembly can use them.
	/// </summary>
	internal enum ElementType
	{
		Element, //element
		Attribute, //attribute
		Comment, // comment
	}
	
	internal enum XmlType
	{
		Element, //element
		Comment, // comment
		Declaration, // xml declaration
	}
}
