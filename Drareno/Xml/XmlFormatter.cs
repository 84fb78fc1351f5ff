using System;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

using Drareno.Services.Xml;
using Drareno.Logging;

namespace Drareno.Xml
{
    /// <summary>
	/// This class is used to store instances of objects in XML form.
	/// It is based on the idea of incorporating all of an object's non-transient
	/// fields and properties in its XML represenation, along with a attribute
	/// indicating the type.  Objects which have default constructors, and whose
	/// members are all built-in types, can be formatted correctly without
	/// any work from the user.  Objects which are contained in other objects need
	/// to have a default constructor, and every member of said object needs to be
	/// built-in or have a default constructor as well.
	/// Arrays and ArrayLists are also supoorted, and are saved in order into the XML.
	/// Primitive types, ValueTypes, and Strings can be restored correctly without
	/// a default constructor.
	/// Any object that cannot be restored with the system described above can be
	/// accomodated by implementing the IXmlFormatter interface, either in the
	/// formattable object itself or in a seperate class.  This interface allows
	/// the user full control over the object's formatting and restoring to XML.
	/// Finally, if the object only needs minimal intervention, the user can
	/// implement the IXmlFormattable interface from the Drareno.Services.Xml namespace.
	/// This interface allows the user to designate which attributes of the object
	/// should be skipped over when the object is formatted to or restored from XML.
	/// Ultimately, it generates an XmlDocument with the given node as its root.
	/// </summary>
    public class XmlFormatter
    {
		//
		//	Data
		//
		static readonly string NULL = "Null";
		static readonly string DEFAULT = "DefaultFormat";
		static readonly string GENERIC = "IXmlFormattable";
        static private XmlFormatter inst = new XmlFormatter();

        private XmlFormatter()
        {
        }

		private static bool HasDefaultConstructor(Type t)
		{
			ConstructorInfo con = t.GetConstructor(Type.EmptyTypes);
			return (con!=null&&con.IsPublic);
		}

        private static bool IsBuiltIn(Type type)
        {
            return (type.IsPrimitive || type == typeof(Decimal) || type.IsEnum || type == typeof(String));
        }

        private static void SetTypeAttribute(XmlElement node, Type type)
        {
            string name = type.FullName;
            node.SetAttribute("Type", name);
            //for instances where the type is not in the same assembly, we need to note the assembly:
            if (Type.GetType(name) == null)
            {
                node.SetAttribute("Assembly", type.Assembly.FullName);
            }
        }

        private static Type GetTypeAttribute(XmlElement node)
        {
            string name = node.GetAttribute("Type");
            string assem = node.GetAttribute("Assembly");
            Type res = null;
            if (name != null && name.Length > 0)
            {
                if (assem != null && assem.Length > 0)
                {
                    try
                    {
                        res = Assembly.Load(assem).GetType(name);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        LogService.LogError(inst, "GetTypeAttribute", "Unable to load assembly '" + assem + "'", fnfe);
                        return null;
                    }
                }
                else
                {
                    res = Type.GetType(name);
                }
            }
            else
            {
                LogService.LogError(inst, "GetTypeAttribute", "Missing Type Information in Node '" + node.Name + "'", null);
                return null;
            }
            if (res == null)
            {
                LogService.LogError(inst, "GetTypeAttribute", "Unable to find type '" + name + "' in Assembly '" + assem + "'", null);
            }
            return res;
        }

        public static void Format(XmlDocument doc, XmlElement node, object obj)
        {
            if (obj == null)
            {
                //It is important for IFormattables to be able to parse null values of members, 
                // so we make sure to add this Null node instead of nothing at all.
                XmlElement res = doc.CreateElement(XmlFormatter.NULL);
                node.AppendChild(res);
                return;
            }
            Type type = obj.GetType();
            bool hasDefCon = HasDefaultConstructor(type);
            IXmlFormattable iform = obj as IXmlFormattable;
			if(iform!=null) //it's formattable.  if it has a default constructor, we can just use the normal format to generate
            {				//the xml representation.  even if it's got special considerations, our Extract method takes that into account.       
				if(hasDefCon)
				{
					AppendGeneric(doc, node, obj);
					return;
				}
            }
            IXmlFormatter formatter = XmlFormatterRegistry.Lookup(type);
            if (formatter != null)
            {
                formatter.Format(doc, node, obj);
                return;
            }
        //default/"generic" format
            if (hasDefCon)
            {
                AppendGeneric(doc, node, obj);
				return;
            }
			if(IsBuiltIn(type))
			{
                XmlElement b = doc.CreateElement(type.Name);
                node.AppendChild(b);
				AppendBuiltIn(doc, b, obj, true);
				return;
			}
			//Final failure case - Make sure we call the type "Object" so that we don't next try
			//to re-create an object that isn't formattable to XML.
			XmlElement elt = doc.CreateElement("Object");
			node.AppendChild(elt);
			SetTypeAttribute(elt, type);
			LogService.LogWarning(inst, "Format", "Unformattable type: '" + type + "'");
        }

        public static void Append(XmlDocument doc, XmlElement node, string name, object mem)
        {
            if (mem == null)
                return;
            XmlElement memnode = doc.CreateElement(name);
            node.AppendChild(memnode);
            AppendBuiltIn(doc, memnode, mem, false);
        }

        /// <summary>
        /// generic formatting method
        /// </summary>
        static void AppendGeneric(XmlDocument doc, XmlElement node, object obj)
        {
            IXmlFormattable ixml = obj as IXmlFormattable;

            XmlElement root = doc.CreateElement((ixml != null) ? GENERIC : DEFAULT);
            node.AppendChild(root);

            Type type = obj.GetType();
            SetTypeAttribute(root, type);
            //If the object implements IXmlFormattable, (ixml=="isCustom"), we use it's override for updating object parameters
            string[] names = (ixml != null) ?
                ixml.GetAttributeNames() :
                XmlGenericFormatter.GetDefaultMembers(type);

            XmlGenericFormatter.FormatGeneric(doc, root, obj, names);
        }

        static void AppendBuiltIn(XmlDocument doc, XmlElement elt, object mem, bool includeType)
        {
            Type type = mem.GetType();
            //use XmlUtil for floating point types to get possibly higher fidelity.
            if (type.IsPrimitive || type == typeof(Decimal))
            {
                string val;
                if (mem is Single)
                    val = XmlUtil.FromFloat((Single)mem);
                else if (mem is Double)
                    val = XmlUtil.FromDouble((Double)mem);
                else if (mem is Decimal)
                    val = XmlUtil.FromDecimal((Decimal)mem);
                else
                    val = mem.ToString();
                elt.SetAttribute("Value", val);
            }
            else if (type.IsEnum)
            {
                if (includeType)
                    SetTypeAttribute(elt, type);
                elt.SetAttribute("Value", mem.ToString());
            }
            else if (type == typeof(String))
            {
                elt.SetAttribute("Value", (string)mem);
            }
            else
            {
                Format(doc, elt, mem);
            }
        }

        public static object Parse(XmlElement node)
        {
            string name = node.Name;
            Type type = null;
            if (name.Equals(XmlFormatter.NULL))
            {
                return null;
            }
			//this is the "default" or generic case
            if (name.Equals(XmlFormatter.GENERIC) || name.Equals(XmlFormatter.DEFAULT))
            {
                type = GetTypeAttribute(node);
                ConstructorInfo defc = type.GetConstructor(Type.EmptyTypes);
                object res = defc.Invoke(Type.EmptyTypes);
				
				return XmlGenericFormatter.ParseGeneric(node, res);
            }
            IXmlFormatter formintr = XmlFormatterRegistry.Lookup(name);
            if (formintr != null)
            {
                return formintr.Parse(node);
            }
            else //can't find formatter for node type
            {
                if (name != "Object") //try to match the node type to a known primitive
                {
                    type = Type.GetType("System." + name);
                    if (type != null)
                        return Extract(node, type); //return the parsed value
                }
				return Extract(node, GetTypeAttribute(node));
            }
        }
		
		public static object Extract(XmlElement elt, Type type)
		{
			object result=null;

			if (type==null)
			{
				LogService.LogError(inst, "Extract", "Missing Type Information in Node " + elt, null);
				return null;
			}
			if(type.IsPrimitive || type == typeof(Decimal))
			{
				string val = elt.GetAttribute("Value");
				if (type == typeof(bool)) result = bool.Parse(val);
				else if (type == typeof(Int16)) result = Int16.Parse(val);
				else if (type == typeof(Int32)) result = Int32.Parse(val);
				else if (type == typeof(Int64)) result = Int64.Parse(val);
				else if (type == typeof(Single)) result = XmlUtil.ToFloat(val);
				else if (type == typeof(Double)) result = XmlUtil.ToDouble(val);
				else if (type == typeof(Decimal)) result = XmlUtil.ToDecimal(val);
				else if (type == typeof(Char)) result = Char.Parse(val);
				else if (type == typeof(Byte)) result = Byte.Parse(val);
				else if (type == typeof(SByte)) result = SByte.Parse(val);
				else if (type == typeof(UInt16)) result = UInt16.Parse(val);
				else if (type == typeof(UInt32)) result = UInt32.Parse(val);
				else if (type == typeof(UInt64)) result = UInt64.Parse(val);
			}
			else if (type.IsEnum)
			{
				string val = elt.GetAttribute("Value");
				try
				{
					result = Enum.Parse(type, val, true);
				}
				catch (Exception e)
				{
					LogService.LogError(inst, "Extract", "Invalid Enumeration Value: Enum=" + type.Name +", Value=\"" + val + "\"", e);
					result = Enum.GetValues(type).GetValue(0);
				}
			}
			else if (type == typeof(String))
			{
				result = elt.GetAttribute("Value");
			}
            else if (elt.SelectSingleNode("*") != null)
            {
                result = Parse((XmlElement)elt.SelectSingleNode("*"));
            }
			return result;
		}
    }
}
