/*
 * Reflects over an object's public instance fields and properties, writing each as a named child
 * element and later reading them back into an already constructed instance. FormatGeneric passes
 * each member value to XmlFormatter.Append, and ParseGeneric passes each matching child to
 * XmlFormatter.Extract, so nested objects recurse through XmlFormatter. The member list comes from
 * GetDefaultMembers unless the object implements IXmlFormattable, whose GetAttributeNames replaces
 * it in both directions. Both sides must therefore produce the same names. After parsing, an
 * IXmlFormattable object gets Init called once all its members are set.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;

using Drareno.Services.Xml;
using Drareno.Logging;

namespace Drareno.Xml
{
    /// <summary>
    /// Classes are "Generic" if they can be formatted and parsed from/to XML through known reflective 
    /// methods. This class allows you to format most generic classes and reconstruct (parse) them from xml.
    /// Special Classes should likely override this behavior.
    /// </summary>
    public class XmlGenericFormatter
    {
        /// <summary>
        /// Used only as the source object handed to LogService; the private constructor keeps the
        /// class static-only.
        /// </summary>
        static private XmlGenericFormatter inst = new XmlGenericFormatter();

        private XmlGenericFormatter()
        {
        }

        /// <summary>
        /// Builds the default list of member names to save. It takes every public instance field,
        /// plus readable properties that have a set accessor or whose type is an IList or
        /// IDictionary, because those can be refilled in place without a setter. Example: a public
        /// int field X, a get/set property Name, a get-only List property Items and a get-only int
        /// property Size yield X, Name and Items; Size is skipped.
        /// </summary>
        public static string[] GetDefaultMembers(Type t)
        {
            MemberInfo[] members = t.GetMembers(BindingFlags.Instance | BindingFlags.Public);
            ArrayList res = new ArrayList();
            foreach (MemberInfo m in members)
            {
                PropertyInfo pi = m as PropertyInfo;
                FieldInfo fi = m as FieldInfo;
                if (fi != null ||
                    (pi != null &&
                    pi.CanRead &&
                    (pi.CanWrite //if writeable:
                    || typeof(IList).IsAssignableFrom(pi.PropertyType) //if it can be modified via these interfaces....
                    || typeof(IDictionary).IsAssignableFrom(pi.PropertyType)))) //note also that Array is affected by this.
                {
                    res.Add(m.Name);
                }
            }
            // Names keep reflection's order, which is also the order FormatGeneric writes the
            // children in.
            return (String[])res.ToArray(typeof(String));
        }

        /// <summary>
        /// Writes one child element per name, named after the member, under root; each name must be
        /// a public instance field or property of obj's runtime type. A null member value produces
        /// no child at all, because Append returns early, so on parse that member keeps whatever
        /// the default constructor gave it.
        /// </summary>
        public static void FormatGeneric(XmlDocument doc, XmlElement root, object obj, string[] names)
        {
            Type type = obj.GetType();
            object val;
            foreach (string name in names)
            {
                try
                {
                    // Setting both GetField and GetProperty lets this single call read either a
                    // field or a property.
                    val = type.InvokeMember(name, BindingFlags.Instance | BindingFlags.GetField | BindingFlags.Public | BindingFlags.GetProperty, null, obj, null);
                    XmlFormatter.Append(doc, root, name, val);
                }
                catch (Exception e)
                {
                    // A failing member is logged and skipped so the remaining members still get
                    // written; the XML then simply lacks that child.
                    LogService.LogError(inst, "FormatGeneric", "", e);
                    //some error often due to the getter throwing an exception
                }
            }
        }

        /// <summary>
        /// Fills the given instance from node's children and returns that same instance, or null
        /// when it is null. For each name it finds the first child element with that name and
        /// converts it with XmlFormatter.Extract using the member's declared type. It then assigns
        /// the value, or for setterless collections copies the contents into the existing
        /// collection. Names with no matching child leave the member untouched.
        /// </summary>
        public static object ParseGeneric(XmlElement node, object result)
        {
            if (result == null)
                return null;
            Type type = result.GetType();
            IXmlFormattable ixml = result as IXmlFormattable;
            //We want to respect any overrides to the member behavior, but only on already instantiated objects
            string[] names = (ixml != null) ?
                ixml.GetAttributeNames() :
                GetDefaultMembers(type);

            foreach (string name in names)
            {
                foreach (XmlNode curchild in node.ChildNodes)
                {//we don't _need_ to break out of this loop, but it should save us time
                    XmlElement curnode = curchild as XmlElement;
                    if (curnode != null && curnode.Name.Equals(name))
                    {
                        // The name is looked up again on the runtime type; zero or several hits
                        // are logged, and the break leaves only the inner loop, so parsing moves
                        // on to the next name.
                        MemberInfo[] infs = type.GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
                        if (infs.Length != 1) { LogService.LogError(inst, "ParseGeneric", "Found " + infs.Length + " members for " + name, null); break; }
                        Type mtype = null;
                        bool hasSetter = true;
                        PropertyInfo pi = infs[0] as PropertyInfo;
                        if (pi != null)
                        {
                            mtype = pi.PropertyType;
                            // Only a public setter counts here; properties without one fall
                            // through to the in-place copy branches below, while fields are
                            // assigned directly.
                            hasSetter = (pi.GetSetMethod() != null);
                        }
                        else
                        {
                            FieldInfo fi = infs[0] as FieldInfo;
                            if (fi != null)
                                mtype = fi.FieldType;
                            else
                            { LogService.LogError(inst, "ParseGeneric", "Found no matching member for " + name, null); break; }
                        }
                        // Extract branches on mtype: built-in types read the Value attribute, so
                        // <Count Value="3"/> becomes 3 for an Int32 member. Other types parse the
                        // child's first element, such as the DefaultFormat element that Append
                        // nests under a member holding an object.
                        object ext = XmlFormatter.Extract(curnode, mtype);

                        if (hasSetter)
                        {
                            // Setting both SetField and SetProperty lets one call assign either
                            // kind of member; the break means only the first matching child is
                            // ever used.
                            type.InvokeMember(name, BindingFlags.Instance | BindingFlags.SetField | BindingFlags.Public | BindingFlags.SetProperty, null, result, new object[] { ext });
                            break;
                        }
                        // A setterless array keeps its length, so parsed values are written into
                        // the existing array's slots.
                        if (typeof(Array).IsAssignableFrom(mtype))
                        {
                            Array ali = ext as Array;
                            Array arr = type.InvokeMember(name, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,
                                null, result, Type.EmptyTypes) as Array;
                            // With no parsed value or no existing instance there is nothing to
                            // copy into, so the member is left as constructed.
                            if (ali == null || arr == null)
                                break;
                            // Only the overlap is copied: 5 parsed items into a length-3 array
                            // fill slots 0 to 2 and drop the rest, while 2 parsed items leave slot
                            // 2 with its old value.
                            for (int i = 0; i < Math.Min(ali.Length, arr.Length); i++)
                            {
                                arr.SetValue(ali.GetValue(i), i);
                            }
                        }
                        else if (typeof(IList).IsAssignableFrom(mtype))
                        {
                            IList ali = ext as IList;
                            IList arr = type.InvokeMember(name, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,
                                null, result, Type.EmptyTypes) as IList;
                            if (ali == null || arr == null)
                                break;
                            // Fixed-size lists are overwritten over the overlapping count, as
                            // arrays are; growable lists are cleared and refilled so they match
                            // the XML exactly.
                            if (arr.IsFixedSize)
                            {
                                for (int i = 0; i < Math.Min(ali.Count, arr.Count); i++)
                                {
                                    arr[i] = ali[i];
                                }
                            }
                            else
                            {
                                arr.Clear();
                                foreach (object item in ali)
                                {
                                    arr.Add(item);
                                }
                            }
                        }
                        else if (typeof(IDictionary).IsAssignableFrom(mtype))
                        {
                            IDictionary di = ext as IDictionary;
                            IDictionary _di = type.InvokeMember(name, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,
                                null, result, Type.EmptyTypes) as IDictionary;
                            if (di == null || _di == null)
                                break;
                            // Parsed entries are written by key into the existing dictionary,
                            // adding new keys and overwriting matching ones; keys absent from the
                            // XML stay.
                            foreach (DictionaryEntry entry in di)
                            {
                                _di[entry.Key] = entry.Value;
                            }
                        }
                        else
                        {
                            // A setterless property that is not an array, list or dictionary can't
                            // be restored, so it is logged and keeps its constructed value.
                            LogService.LogError(inst, "ParseGeneric", "Unable to restore Property '" + name + "' - missing 'Set' method.", null);
                            break;
                        }
                        break;
                    }
                }
            }
            // Init runs only after every member has been restored, so the object can rebuild
            // derived state from the loaded values.
            if (ixml != null)
            {
                ixml.Init();
            }
            return result;
        }
    }
}
