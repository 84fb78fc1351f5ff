/*
 * Supplies the property grid's Listing tab and the descriptors for both views. The tab turns a
 * whole document into one read-only row per line of its saved XML. XmlNodeDescriptor and
 * AttributeDescriptor expose a node's children and attributes as editable rows that read and write
 * the live DOM through XmlNodeWrapper. DescriptorBase holds what those two share.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Resources;
using System.IO;

using Drareno.Icons;

namespace Drareno.Xml.Design
{
    /// <summary>
    /// A property grid tab for viewing raw xml.  In reality it is a tab that
    /// produces property descriptors that wrap the lines of the output of 
    /// a raw xml dump.  The property value is the text of the line, the property
    /// name is a line counter (in a monospace font the counter makes it much
    /// easier to search through the listing).
    /// </summary>
    public class XmlPropertyTab : PropertyTab
    {
        public XmlPropertyTab()
        {
        }

		public override string TabName
		{
			get {return "Listing";}
		}

		public override Bitmap Bitmap
		{
			get	{return _image;}
		}

		/// <summary>
		/// Loaded once for the type and shared by every tab.
		/// </summary>
		static Bitmap _image = new Bitmap(IconLoader.LoadImage("Xml.ico"));

        public override PropertyDescriptorCollection GetProperties(object comp,
                                                                   Attribute[] attrib)
        {
            XmlNodeWrapper w = comp as XmlNodeWrapper;
            // Only a wrapper around a whole document produces a listing; any other selection gets
            // null.
            XmlDocument doc = w == null ? null : w.Node as XmlDocument;
            if (doc != null)
            {
                StringWriter writer = new StringWriter();
                doc.Save(writer);
                string raw = writer.ToString();
                string[] lines = raw.Split('\n');
                PropertyDescriptor[] descs = new PropertyDescriptor[lines.Length];
                int index = 0;
                foreach (string line in lines)
                {
                    // The trim drops a '\r' left by CRLF line endings, along with trailing spaces
                    // and tabs.
                    descs[index] = new XmlListingDescriptor(index, line.TrimEnd(' ', '\t', '\r'));
                    ++index;
                }
                return new PropertyDescriptorCollection(descs);
            }
            return null;
        }
    }

    internal class XmlListingDescriptor : PropertyDescriptor
    {
        private string _line;

        /// <summary>
        /// Names are the line index padded to five digits, so 7 becomes "00007"; sorting the names
        /// as text keeps the lines in order up to 99999.
        /// </summary>
        public XmlListingDescriptor(int i, string line) :
            base(i.ToString("d5"),  null)
        {
            _line = line;
        }

        public override string Category
        {
            get {return "Xml";}
        }
        public override Type ComponentType
        {
            get {return typeof(XmlNodeWrapper);}
        }
        public override Type PropertyType
        {
            get {return typeof(string);}
        }
        public override bool IsReadOnly
        {
            get {return true;}
		}

        public override bool ShouldSerializeValue(object comp)
        {
            return false;
        }
        public override bool CanResetValue(object comp)
        {
            return false;
        }
        public override object GetValue(object comp)
        {
            return _line;
        }
        /// <summary>
        /// Rows are read-only, so writes are ignored.
        /// </summary>
        public override void SetValue(object comp, object value)
        {
        }
        public override void ResetValue(object comp)
        {
        }
    }

    internal abstract class DescriptorBase : PropertyDescriptor
    {
        public DescriptorBase(string name) : base(name, null)
        {
        }

        public override string Category
        {
            get {return "Xml";}
        }
        public override Type ComponentType
        {
            get {return typeof(XmlNodeWrapper);}
        }
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }

    internal class XmlNodeDescriptor : DescriptorBase
    {
        private XmlNodeWrapper _node;
        /// <summary>
        /// Holds the value from construction for ResetValue to restore; read-only nodes never get
        /// one.
        /// </summary>
        private string _old;

        /// <summary>
        /// The name is the wrapper's label, such as E "item", or C for a comment.
        /// </summary>
        public XmlNodeDescriptor(XmlNodeWrapper node) : base(node.Name)
        {
            _node = node;
			if (!node.ReadOnly)
			{
				_old = node.Value;
			}
        }

		public XmlNodeWrapper Element
		{
			get {return _node;}
		}

		public override bool IsReadOnly
		{
			get {return _node.ReadOnly;}
		}

        public override Type PropertyType
        {
            get {return typeof(XmlNodeWrapper);}
        }

        public override TypeConverter Converter
        {
            get {return new XmlNodeWrapperConverter();}
        }

        public override bool CanResetValue(object comp)
        {
            return !_node.ReadOnly;
        }

        public override object GetValue(object comp)
        {
            // The value is the wrapper itself, not a string, so the grid uses
            // XmlNodeWrapperConverter to show its text and expand its children.
            return _node;
        }

        public override void SetValue(object comp, object v)
        {
			if (!_node.ReadOnly)
			{
				// Edited text arrives as a string through the converter and is written through the
				// wrapper's Value setter.
				_node.Value = v as string;
			}
        }

        public override void ResetValue(object comp)
        {
			if (!_node.ReadOnly)
			{
				_node.Value = _old;
			}
        }

        public override object GetEditor(Type editorBaseType)
        {
            // Elements get NodeEditor for adding and removing children; other nodes keep the
            // default editor.
            if (_node.XmlType == XmlType.Element)
            {
                return new NodeEditor();
            }
            return base.GetEditor(editorBaseType);
        }
    }

    internal class AttributeDescriptor : DescriptorBase
	{
		private XmlAttribute _att;
        private string _old;

        /// <summary>
        /// Rows are labelled like A "id".
        /// </summary>
        public AttributeDescriptor(XmlAttribute att) : base("A \"" + att.Name + "\"") 
		{
            _att = att;
            _old = att.Value;
        }

		public override bool IsReadOnly
		{
			get {return false;}
		}
		public override Type PropertyType
		{
			get {return typeof(XmlAttribute);}
		}

		public override TypeConverter Converter
		{
			get {return new StringConverter();}
		}

		public override bool CanResetValue(object comp)
		{
			return true;
		}

		public override void ResetValue(object comp)
		{
			_att.Value = _old;
		}

		public override object GetValue(object comp)
		{
			return _att.Value;
		}

		public override void SetValue(object comp, object val)
		{
			// Each set saves the value it replaces, so a reset undoes only the last edit: "1" set
			// to "2" and then "3" resets to "2".
			_old = _att.Value;
			_att.Value = val as string;
		}
	}
}
