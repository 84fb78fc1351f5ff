/*
 * Holds the type a formatter handles and names the XML element after it. Format only creates that
 * element, and Parse only creates an instance; subclasses call them first and then write or read
 * child elements. Type and Assembly attributes are written only when the handled type or the
 * formatter's assemblies cannot identify the object.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;

using Drareno.Services.Xml;

using Drareno.Logging;

namespace Drareno.Xml.Formatter {
	public abstract class XmlFormatterAbstr : IXmlFormatter {

		/// <summary>
		/// Each derived constructor calls SetType after its base constructor has, so the most
		/// derived type wins; for ButtonFormatter that is Button.
		/// </summary>
		private Type _type = null;

		public XmlFormatterAbstr() {
		}

		public XmlFormatterAbstr(Type t) {
			SetType(t);
		}

		public Type FormatType {
			get { return _type; }
		}

		public virtual string FormatName {
			get { return _type.Name; }
		}

		public virtual Assembly DefaultAssembly {
			get { return typeof(System.Int32).Assembly; }
		}

		protected void SetType(Type t) {
			_type = t;
		}

		public virtual void Format(XmlDocument doc, XmlElement node, object obj) {
			CreateRoot(doc, node, obj);
		}

		public virtual object Parse(XmlElement elt) {
			return CreateInstance(elt);
		}

		protected void CreateRoot(XmlDocument doc, XmlElement node, object obj) {
			XmlElement root = doc.CreateElement(FormatName);
			node.AppendChild(root);
			string name = _type.FullName;
			// A Button formatted by ButtonBaseFormatter gets Type="System.Windows.Forms.Button".
			if (obj.GetType() != _type) {
				name = obj.GetType().FullName;
				root.SetAttribute("Type", name);
			}
			if (DefaultAssembly.GetType(name) == null && GetType().Assembly.GetType(name) == null) {
				root.SetAttribute("Assembly", obj.GetType().Assembly.FullName);
			}
		}

		protected object CreateInstance(XmlElement elt) {
			string name = elt.GetAttribute("Type");
			string ass = elt.GetAttribute("Assembly");
			Type t = _type;
			// GetAttribute returns an empty string for a missing attribute, so the Length check
			// detects absence.
			if (name != null && name.Length > 0) {
				if (ass != null && ass.Length > 0) {
					t = Assembly.Load(ass).GetType(name);
				} else {
					t = GetType().Assembly.GetType(name);
					if (t == null) {
						t = DefaultAssembly.GetType(name);
					}
				}
				// An unresolvable or incompatible type falls back to _type with a warning.
				if (t == null) {
					LogService.LogWarning(this, "CreateInstance", "Unable to resolve Type: '" + name + "', Assembly: '" + ass + "'");
					t = _type;
				} else if (_type != null && !_type.IsAssignableFrom(t)) {
					LogService.LogWarning(this, "CreateInstance", "Type is not compatible with '" + _type.FullName + "': '" + name + "', Assembly: '" + ass + "'");
					t = _type;
				}
			}
			ConstructorInfo ci = t.GetConstructor(Type.EmptyTypes);
			// The caller receives null and casts it.
			if (ci == null) {
				LogService.LogError(this, "CreateInstance", "Missing default Constructor! (Type: '" + t.FullName + "', Assembly: '" + t.Assembly.FullName + "')", null);
				return null;
			}
			object o;
			try {
				o = ci.Invoke(Type.EmptyTypes);
			} catch (Exception e) {
				LogService.LogError(this, "CreateInstance", "Object instantiation failed! (Type: '" + t.FullName + "', Assembly: '" + t.Assembly.FullName + "')", e);
				throw e;
			}
			return o;
		}

		protected static string GetRootAttribute(XmlDocument doc, string key) {
			// With no Root element the result is null; a missing attribute gives an empty string.
			XmlElement root = doc["Root"];
			if (root == null) {
				return null;
			}
			return root.GetAttribute(key);
		}

	}

}
