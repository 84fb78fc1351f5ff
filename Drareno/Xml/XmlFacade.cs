/*
 * Serves as the single entry point for turning an object into XML and back, exposed as static
 * methods that forward to the IXmlService singleton. Each written document has a declaration, a
 * Root element whose attributes carry the caller's dictionary, and the formatted object as Root's
 * child; Parse reads that shape back and returns the dictionary separately. Copy clones an object
 * by formatting it into an in-memory document and parsing it again.
 */
using Drareno.Logging;
using System.Xml;
using System.IO;
using System.Collections;
using Drareno.Services.Xml;

namespace Drareno.Xml
{
	public class XmlFacade : IXmlService
	{
		public static IXmlService Instance
		{
			get { return XmlFacade._instance;}
		}
		
		public static void RegisterLogger( object logger)
		{
			LogService.Init(logger);
		}

		public static void Format(object obj, out XmlDocument result)
		{Instance.Format(obj, null, out result);}

		public static void Format(object obj, IDictionary attribs, 
			out XmlDocument result)
		{Instance.Format(obj, attribs, out result);}

		public static void Format(object obj, out string result)
		{Instance.Format(obj, null, out result);}

		public static void Format(object obj, IDictionary attribs, 
			out string result)
		{Instance.Format(obj, attribs, out result);}

		public static void Format(object obj, Stream str)
		{Instance.Format(obj, null, str);}

		public static void Format(object obj, IDictionary attribs, 
			Stream str)
		{Instance.Format(obj, attribs, str);}
		
		public static void Format(object obj, string fileName)
		{Instance.Format(obj, null, fileName);}

		public static void Format(object obj, IDictionary attribs, 
			string fileName)
		{Instance.Format(obj, attribs, fileName);}
		
		public static object Parse(Stream str)
		{return Instance.Parse(str);}

		public static object Parse(Stream str, 
			out IDictionary attribs)
		{return Instance.Parse(str, out attribs);}
	
		public static object Parse(TextReader reader)
		{return Instance.Parse(reader);}
		
		public static object Parse(TextReader reader, 
			out IDictionary attribs)
		{return Instance.Parse(reader, out attribs);}

		public static object Parse(string fileName)
		{return Instance.Parse(fileName);}

		public static object Parse(string fileName, 
			out IDictionary attribs)
		{return Instance.Parse(fileName, out attribs);}
	
		public static object Copy(object obj)
		{return Instance.Copy(obj, null);}
		
		public static object Copy(object obj, IDictionary attribs)
		{return Instance.Copy(obj, attribs);}
		
		#region Private Code

		/// <summary>
		/// Created at type initialization; the private constructor keeps this the only instance, so
		/// Instance never returns null.
		/// </summary>
		private static XmlFacade _instance = new XmlFacade();
		private XmlFacade() {}

		/// <summary>
		/// Each key and value is stored through ToString, so Parse gets them back as strings; a
		/// document may have only one root element, so this runs once per document.
		/// </summary>
		private XmlElement AppendAttributes(XmlDocument doc, IDictionary attribs)
		{
			XmlElement attElt = doc.CreateElement("Root");
			doc.AppendChild(attElt);

			if (attribs != null)
			{
				foreach(DictionaryEntry entry in attribs)
				{
					attElt.SetAttribute(
						entry.Key.ToString(), entry.Value.ToString() );
				}
			}

			return attElt;
		}
		
		#endregion

		void IXmlService.Format(object obj, out XmlDocument result)
		{
			((IXmlService)this).Format(obj, null, out result);
		}
		
		void IXmlService.Format(object obj, IDictionary attribs, 
			out XmlDocument result)
		{
			result = new XmlDocument();
			XmlDeclaration dec = 
				result.CreateXmlDeclaration("1.0", "Unicode", "");
			result.AppendChild( dec);

			XmlElement attElt = AppendAttributes( result, attribs);
			XmlFormatter.Format(result, attElt, obj);
		}

		void IXmlService.Format(object obj, out string result)
		{
			((IXmlService)this).Format(obj, null, out result);
		}
			
		void IXmlService.Format(object obj, IDictionary attribs, 
			out string result)
		{
			XmlDocument doc = new XmlDocument();
			XmlDeclaration dec = 
				doc.CreateXmlDeclaration("1.0", "Unicode", "");
			doc.AppendChild( dec);

			XmlElement attElt = AppendAttributes( doc, attribs);
			XmlFormatter.Format(doc, attElt, obj);

			StringWriter strWriter = new StringWriter();
			doc.Save(strWriter);
			
			result = strWriter.ToString();
		}

		void IXmlService.Format(object obj, Stream str)
		{
			((IXmlService)this).Format(obj, null, str);
		}
		
		void IXmlService.Format(object obj, IDictionary attribs, 
			Stream str)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				XmlDeclaration dec = 
					doc.CreateXmlDeclaration("1.0", "Unicode", "");
				doc.AppendChild( dec);

				XmlElement attElt = AppendAttributes( doc, attribs);
				XmlFormatter.Format(doc, attElt, obj);

				doc.Save(str);
			}
			catch( System.Exception ex)
			{
				// Failures are logged and rethrown here, unlike Parse, which logs and returns
				// null.
				LogService.LogError( this, "Format", 
					"Failed to store object to output stream", ex);
				throw;
			}
		}
		
		void IXmlService.Format(object obj, string fileName)
		{
			((IXmlService)this).Format(obj, null, fileName);
		}
		
		void IXmlService.Format(object obj, IDictionary attribs, 
			string fileName)
		{
			// FileMode.Create overwrites an existing file; the finally block closes the file even
			// when formatting throws.
			FileStream fileStream = new FileStream(
				fileName, FileMode.Create, FileAccess.Write);
			
			try
			{
				((IXmlService)this).Format(obj, attribs, fileStream);
			
				fileStream.Flush();
			}
			finally
			{
				fileStream.Close();
			}
		}

		object IXmlService.Parse(Stream str)
		{
			IDictionary attribs;
			return ((IXmlService)this).Parse(str, out attribs);
		}
		
		object IXmlService.Parse(Stream str, 
			out IDictionary attribs)
		{
			attribs = null;

			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver set, external DTDs or entities are not fetched while loading.
				doc.XmlResolver = null;
				doc.Load( str);
				return Parse( doc, out attribs);
			}
			catch(System.Exception ex)
			{
				// If loading or parsing throws, the error is logged and null is returned; attribs
				// stays null only if the failure came before the private Parse assigned it.
				LogService.LogError( this, "Parse", 
					"Failed to parse object from input stream", ex);
			}
			return null;
		}
		
		private object Parse(XmlDocument doc, out IDictionary attribs)
		{
			// The first Root element in document order is used; without one, list[0] is null and
			// the attribute loop throws, which the public Parse logs and turns into null.
			XmlNodeList list = doc.GetElementsByTagName("Root");
			XmlElement attElt = (XmlElement)list[0];
			// SortedList hands the attributes back ordered by name, not in document order.
			attribs = new System.Collections.SortedList();

			foreach(XmlAttribute att in attElt.Attributes)
			{
				attribs.Add( att.Name, att.Value);
			}
			// The first element child of Root is the formatted object; any other children are
			// ignored.
			return XmlFormatter.Parse( 
					(XmlElement)attElt.SelectSingleNode("*"));
		}
		
		object IXmlService.Parse(TextReader reader)
		{
			IDictionary attribs;
			return ((IXmlService)this).Parse(reader, out attribs);
		}
		
		object IXmlService.Parse(TextReader reader, 
			out IDictionary attribs)
		{
			attribs = null;

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load( reader);
				return Parse( doc, out attribs);
			}
			catch(System.Exception ex)
			{
				LogService.LogError( this, "Parse", 
					"Failed to parse object from text reader", ex);
			}
			return null;
		}

		object IXmlService.Parse(string fileName)
		{
			// A missing file throws from the FileStream constructor to the caller, while parse
			// errors already come back as null, so Close is reached after any parse.
			FileStream fileStream = new FileStream(
				fileName, FileMode.Open, FileAccess.Read);
			
			object o = ((IXmlService)this).Parse(fileStream);
			
			fileStream.Close();
			
			return o;
		}
		
		object IXmlService.Parse(string fileName, 
			out IDictionary attribs)
		{
			FileStream fileStream = new FileStream(
				fileName, FileMode.Open, FileAccess.Read);
			
			object o = ((IXmlService)this).Parse(fileStream, out attribs);
			
			fileStream.Close();
			
			return o;
		}

		object IXmlService.Copy(object obj)
		{
			return ((IXmlService)this).Copy(obj, null);
		}

		object IXmlService.Copy(object obj, IDictionary attribs)
		{
			// No declaration is added because the document stays in memory; the copy is parsed
			// back from Root's first child, as Parse does with the loaded document.
			XmlDocument doc = new XmlDocument();
			XmlElement attElt = AppendAttributes( doc, attribs);
			XmlFormatter.Format(doc, attElt, obj);
			
			object copy = XmlFormatter.Parse( 
				(XmlElement)attElt.FirstChild);
			return copy;
		}
		
	} // class
} // namespace
