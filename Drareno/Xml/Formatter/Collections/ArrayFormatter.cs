/*
 * Writes an array as one element with one child per item, and rebuilds it from the element's Type
 * and optional Assembly attributes. Both overrides replace the list formatter's behaviour without
 * calling into it.
 */
using System;
using System.Xml;
using System.Reflection;

namespace Drareno.Xml.Formatter.Collections {
	public class ArrayFormatter : IListFormatter {

		public ArrayFormatter() {
			SetType(typeof(Array));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			XmlElement root = doc.CreateElement(FormatName);
			node.AppendChild(root);
			Type t = obj.GetType().GetElementType();
			string name = t.FullName;
			root.SetAttribute("Type", name);
			// Assembly is written only when the element type resolves neither through Type.GetType
			// nor in this formatter's assembly; an int[] gets Type "System.Int32" and no Assembly.
			if (Type.GetType(name) == null && GetType().Assembly.GetType(name) == null) {
				root.SetAttribute("Assembly", t.Assembly.FullName);
			}
			Array l = (Array)obj;
			for (int i = 0; i < l.Length; i++) {
				XmlFormatter.Format(doc, root, l.GetValue(i));
			}
		}

		public override object Parse(XmlElement elt) {
			string name = elt.GetAttribute("Type");
			string ass = elt.GetAttribute("Assembly");
			Type t = null;
			if (ass != null && ass.Length > 0) {
				t = Assembly.Load(ass).GetType(name);
			} else {
				t = GetType().Assembly.GetType(name);
				if (t == null) {
					t = Type.GetType(name);
				}
			}
			// The child count becomes the array length, and each child node is cast to an element.
			int l = elt.ChildNodes.Count;
			Array ar = Array.CreateInstance(t, l);
			for (int i = 0; i < l; i++) {
				XmlElement node = (XmlElement)elt.ChildNodes[i];
				ar.SetValue(XmlFormatter.Parse(node), i);
			}
			return ar;
		}

	}

}
