/*
 * Serializes a TreeNode's check state, image indexes, text and tag, and recurses into its children
 * so a whole subtree becomes nested elements. Format adds a Nodes element only when children exist
 * and passes each child to XmlFormatter.Format. Parse reads each child back through
 * XmlFormatter.Parse and adds it in document order, which keeps sibling order.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
public class TreeNodeFormatter : XmlFormatterAbstr
{
	public TreeNodeFormatter () { 
		SetType (typeof(TreeNode));
	}
	
	public override void Format (XmlDocument doc, XmlElement node, object obj) 
	{
		base.Format (doc, node, obj);
		
		// The element that base.Format appended last holds this node's properties and its Nodes
		// list.
		XmlElement typenode = (XmlElement) node.LastChild;
		TreeNode parsedComp = (TreeNode) obj;
		
		XmlFormatter.Append (doc, typenode, "Checked", parsedComp.Checked);
		XmlFormatter.Append (doc, typenode, "ImageIndex", parsedComp.ImageIndex);
		XmlFormatter.Append (doc, typenode, "Text", parsedComp.Text);
		XmlFormatter.Append (doc, typenode, "SelectedImageIndex", parsedComp.SelectedImageIndex);
		XmlFormatter.Append (doc, typenode, "Tag", parsedComp.Tag);
		
		if (parsedComp.Nodes.Count > 0) {
			XmlElement nodes = doc.CreateElement ("Nodes");
			typenode.AppendChild (nodes);
			foreach (TreeNode n in parsedComp.Nodes) 
				XmlFormatter.Format (doc, nodes, n);
		}
	}
	
	public override object Parse (XmlElement elt)
	{
		TreeNode obj = (TreeNode) base.Parse (elt);
		
		foreach (XmlElement subNode in elt.ChildNodes) {
			switch (subNode.Name) {
				case "Checked":
					obj.Checked = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "ImageIndex":
					obj.ImageIndex = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "SelectedImageIndex":
					obj.SelectedImageIndex = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "Tag":
					// Tag has no fixed type, so it is extracted as object and assigned without a
					// cast.
					obj.Tag = XmlFormatter.Extract (subNode, typeof (object)); break;
				case "Text":
					obj.Text = (string) XmlFormatter.Extract (subNode, typeof (string)); break;
				case "Nodes": 
					foreach (XmlElement n in subNode.ChildNodes) {
						TreeNode node = (TreeNode) XmlFormatter.Parse(n);
						obj.Nodes.Add(node);
					}
					break;
			}
		}
		return obj;
	}
}
}
