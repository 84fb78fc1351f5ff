/*
 * Wraps one XmlNode for the property grid and caches its kind: comment, element, or anything else
 * treated as a declaration. The cached kind decides whether the node is read-only and how its
 * value is read and written; Update recomputes it.
 */
using	System;
using	System.ComponentModel;
using	System.Xml;
using	Drareno;

namespace Drareno.Xml.Design
{
    [PropertyTabAttribute(typeof(XmlPropertyTab), PropertyTabScope.Component)]
    [TypeConverter(typeof(XmlNodeWrapperConverter))]
	public class XmlNodeWrapper
    {
        private XmlNode _node;
        private XmlType _type;

        public XmlNodeWrapper(XmlNode n)
        {
            _node = n;
            Update();
		}

		public XmlNode Node
		{
			get {return _node;}
		}

		internal XmlType XmlType
		{
			get	{return _type;}
		}

		internal bool ReadOnly
		{
			get
			{
				return _type == XmlType.Declaration
					|| (_type == XmlType.Element && !IsLeaf);
			}
		}
		
		internal bool IsLeaf
		{
			get
			{
				// A leaf is an element with no children or exactly one text child: "<a>hi</a>" is
				// a leaf, "<a><b/></a>" is not.
				return _type == XmlType.Element &&
					_node.ChildNodes.Count <= 1 &&
					(_node.ChildNodes.Count != 1 || _node.ChildNodes[0] is XmlText);
			}
		}

		internal string Name
		{
			get
			{
                // The fourth character of the .NET type name gives the kind letter: an XmlElement
                // named item yields E "item", while a comment yields just C.
                string t = _node.GetType().Name[3].ToString();
				return _type == XmlType.Comment ? t : t + " \"" + _node.Name + "\"";
			}
		}

		internal string Value
		{
			get
			{
				if (_type == XmlType.Comment)
				{
					return _node.Value;
				}
				else
				{
					return ToString();
				}
			}
			set
			{
				if (_type == XmlType.Comment)
				{
					_node.Value = value;
				}
				else if (IsLeaf)
				{
					// An empty leaf gets a new text node; otherwise the value goes into its single
					// text child. Non-leaf elements and declarations ignore the set.
					if (_node.ChildNodes.Count == 0)
					{
						XmlDocument doc = _node as XmlDocument;
						if (doc == null)
						{
							doc = _node.OwnerDocument;
						}
						XmlText n = doc.CreateTextNode(value);
						_node.AppendChild(n);
					}
					else
					{
						_node.ChildNodes[0].Value = value; 
					}
				}
			}
		}

		public void Update()
		{
            _type = _node is XmlComment ? XmlType.Comment 
				: _node is XmlElement ? XmlType.Element : XmlType.Declaration;
		}

		public override string ToString()
		{
			switch (_type)
			{
				case XmlType.Element:
					return IsLeaf ? _node.InnerText : "";
				default:
					return _node.InnerText;
			}
		}
	}
}
