/*
 * Opens a modal dialog from the property grid and, on OK, adds or removes one attribute, child
 * element or comment on the node behind the edited property, changing the DOM in place. If the
 * context has no wrapper, no owning document or no XmlNodeDescriptor, it returns the value without
 * showing the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using System.Xml;
using Drareno;

namespace Drareno.Xml.Design
{
	public class NodeEditor : UITypeEditor 
	{
		public NodeEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal; 
		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
                                         object value)
        {
            XmlNodeWrapper wrapper = context.Instance as XmlNodeWrapper;
			if (wrapper == null)
			{
				return value;
			}
 
            XmlDocument doc = wrapper.Node as XmlDocument;
			if (doc == null)
			{
				doc = wrapper.Node.OwnerDocument;
			}
			if (doc == null)
			{
				return value;
			}
			XmlNodeDescriptor nDesc = context.PropertyDescriptor as XmlNodeDescriptor;
			if (nDesc == null)
			{
				return value;
			}
 			
			NodeEditorDialog d = new NodeEditorDialog(nDesc);
			DialogResult res = d.ShowDialog();
			if (res == DialogResult.OK)
			{
				XmlNode n = nDesc.Element.Node;
				if (d.AddElement)
				{
					switch (d.ElementType)
					{
						case ElementType.Attribute:
                            n.Attributes.Append(doc.CreateAttribute(d.ElementName));
							break;
						case ElementType.Element:
							// The empty text child makes XmlNodeWrapper treat the new element as
							// an editable leaf.
							XmlElement e = doc.CreateElement(d.ElementName);
							XmlText t = doc.CreateTextNode("");
                            e.AppendChild(t);
                            n.AppendChild(e);
							nDesc.Element.Update();
							break;
						case ElementType.Comment:
							n.AppendChild(doc.CreateComment(d.ElementName));
							break;
					}
				}
				else
				{
					switch (d.ElementType)
					{
						case ElementType.Attribute:
							XmlAttribute att = n.Attributes[d.ElementName];
							if (att != null)
							{
								n.Attributes.Remove(att);
							}
							break;
						case ElementType.Element:
							// The indexer yields only the first child element with that name.
							XmlElement e = n[d.ElementName];
							if (e != null)
							{
								n.RemoveChild(e);
								nDesc.Element.Update();
							}
							break;
						case ElementType.Comment:
							foreach (XmlNode child in n.ChildNodes)
							{
								if (child is XmlComment && child.InnerText == d.ElementName)
								{
									n.RemoveChild(child);
									// Only the first matching comment is removed, and leaving the
									// loop at once keeps it from walking on through a list that
									// has just changed.
									break;
								}
							}
							break;
					}
				}
			}
			d.Dispose();
			// The value is returned as is, since all edits were made on the node itself.
			return value;
        }        
	}
}
