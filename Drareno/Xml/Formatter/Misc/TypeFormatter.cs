/*
 * Writes a Type as its full name, adding its assembly's full name only when the name cannot be
 * found in DefaultAssembly or in this formatter's own assembly, and resolves the type from these
 * attributes again in Parse.
 */
using System;
using System.Xml;
using System.Reflection;

using Drareno.Logging;

namespace Drareno.Xml.Formatter.Misc
{
	public class TypeFormatter : XmlFormatterAbstr
	{

		#region Construction

		public TypeFormatter() 
			: base()
		{
			SetType( typeof(Type) );
		}

		#endregion

		#region XmlFormatterAbstr Overrides

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			XmlElement elt = doc.CreateElement(FormatName);
			node.AppendChild(elt);

			Type type = (Type)obj;

			string typeString = type.FullName;
			elt.SetAttribute("Type", typeString);

			if (DefaultAssembly.GetType( typeString) == null &&
				this.GetType().Assembly.GetType( typeString) == null)
			{
				elt.SetAttribute("Assembly", type.Assembly.FullName);
			}
		}

		public override object Parse(XmlElement elt)
		{
			string typeString = elt.GetAttribute("Type");
			string assemblyString = elt.GetAttribute("Assembly");
			Type type = null; 

			try
			{
				if (typeString == null || typeString.Length < 1)
				{
					LogService.LogError(this, "Parse", 
						"Missing Type Information in Node '" + elt.Name + "'", 
						null);
					return null;
				}

				// A recorded assembly is loaded and searched alone; without one, the formatter's
				// own assembly is searched before DefaultAssembly, mirroring the check in Format.
				if (assemblyString != null && assemblyString.Length > 0)
				{
					type = Assembly.Load( assemblyString ).GetType( typeString );
				}	
				else
				{
					type = this.GetType().Assembly.GetType( typeString );
					if (type == null)
					{
						type = DefaultAssembly.GetType( typeString);
					}
				}
			
				if (type == null)
				{
					LogService.LogError(this, "Parse", 
						"Unable to resolve Type: '" +
						typeString + "', Assembly: '" + assemblyString + "'",
						null);
					return null;
				}
			}
			catch (Exception ex)
			{
				// When Assembly.Load throws, type is still unassigned, so the failure is logged
				// and null is returned.
				LogService.LogError(this, "Parse", 
					"Unable to load Type: '" +
					typeString + "', Assembly: '" + assemblyString + "'",
					ex);
			}

			return type;
		}
	
		#endregion
		
	} // class
} // namespace
