/*
 * Front end for turning whole objects into XML and back. Each Format overload writes to a
 * document, string, stream or file, optionally with an extra attribute dictionary. Each Parse
 * overload reads from a stream, file or text reader, and can hand that dictionary back through an
 * out parameter.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Drareno.Services.Xml
{
	/// <summary>
	/// Description of IXmlService.
	/// </summary>
	public interface IXmlService
	{
		#region IXmlService
		void Format(Object obj, out XmlDocument result);
		
		void Format(Object obj, IDictionary attribs, out XmlDocument result);
		
		void Format(Object obj, out String result);
		
		void Format(Object obj, IDictionary attribs, out String result);
		
		void Format(Object obj, Stream str);
		
		void Format(Object obj, IDictionary attribs, Stream str);
		
		void Format(Object obj, String fileName);
		
		void Format(Object obj, IDictionary attribs, String fileName);
		
		Object Parse(Stream str);
		
		Object Parse(Stream str, out IDictionary attribs);
		
		Object Parse(String fileName);
		
		Object Parse(String fileName, out IDictionary attribs);
		
		Object Parse(TextReader reader);
		
		Object Parse(TextReader reader, out IDictionary attribs);
		
		Object Copy(Object obj);
		
		Object Copy(Object obj, IDictionary attribs);
		#endregion
	}
}
