/*
 * Serializes a TreeView's appearance and behaviour settings and its top-level nodes, and rebuilds
 * them onto a TreeView. Format lets the ControlFormatter base write the shared control data and
 * adds sixteen properties to the element the base appended last. It then writes a Nodes element
 * that holds each root node. Parse lets the base create the TreeView, assigns each property it
 * recognises, and reads every element under Nodes back with XmlFormatter.Parse as a TreeNode.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
public class TreeViewFormatter : ControlFormatter
{
	public TreeViewFormatter () { 
		SetType (typeof(TreeView));
	}
	
	public override void Format (XmlDocument doc, XmlElement node, object obj) 
	{
		base.Format (doc, node, obj);
		
		// Relies on base.Format having just appended this object's element as node's last child;
		// the settings and the Nodes element go inside it.
		XmlElement typenode = (XmlElement) node.LastChild;
		TreeView parsedComp = (TreeView) obj;
		
		XmlFormatter.Append (doc, typenode, "BorderStyle", parsedComp.BorderStyle);
		XmlFormatter.Append (doc, typenode, "CheckBoxes", parsedComp.CheckBoxes);
		XmlFormatter.Append (doc, typenode, "FullRowSelect", parsedComp.FullRowSelect);
		XmlFormatter.Append (doc, typenode, "HideSelection", parsedComp.HideSelection);
		XmlFormatter.Append (doc, typenode, "HotTracking", parsedComp.HotTracking);
		XmlFormatter.Append (doc, typenode, "ImageIndex", parsedComp.ImageIndex);
		XmlFormatter.Append (doc, typenode, "Indent", parsedComp.Indent);
		XmlFormatter.Append (doc, typenode, "ItemHeight", parsedComp.ItemHeight);
		XmlFormatter.Append (doc, typenode, "LabelEdit", parsedComp.LabelEdit);
		XmlFormatter.Append (doc, typenode, "PathSeparator", parsedComp.PathSeparator);
		XmlFormatter.Append (doc, typenode, "Scrollable", parsedComp.Scrollable);
		XmlFormatter.Append (doc, typenode, "SelectedImageIndex", parsedComp.SelectedImageIndex);
		XmlFormatter.Append (doc, typenode, "ShowLines", parsedComp.ShowLines);
		XmlFormatter.Append (doc, typenode, "ShowPlusMinus", parsedComp.ShowPlusMinus);
		XmlFormatter.Append (doc, typenode, "ShowRootLines", parsedComp.ShowRootLines);
		XmlFormatter.Append (doc, typenode, "Sorted", parsedComp.Sorted);
		
		// An empty tree writes no Nodes element. Parse then adds nothing, which leaves the same
		// empty Nodes collection.
		if (parsedComp.Nodes.Count > 0) {
			XmlElement nodes = doc.CreateElement ("Nodes");
			typenode.AppendChild (nodes);
			foreach (TreeNode n in parsedComp.Nodes) 
				XmlFormatter.Format (doc, nodes, n);
		}
	}
	
	public override object Parse (XmlElement elt)
	{
		TreeView obj = (TreeView) base.Parse (elt);
		
		// Children are handled in document order. Each one must be an element because foreach
		// casts to XmlElement, and names without a case are ignored.
		foreach (XmlElement subNode in elt.ChildNodes) {
			switch (subNode.Name) {
				case "BorderStyle": obj.BorderStyle = (BorderStyle) XmlFormatter.Extract (subNode, typeof (BorderStyle)); break;
				case "CheckBoxes": obj.CheckBoxes = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "FullRowSelect": obj.FullRowSelect = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "HideSelection": obj.HideSelection = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "HotTracking": obj.HotTracking = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "ImageIndex": obj.ImageIndex = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "Indent": obj.Indent = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "ItemHeight": obj.ItemHeight = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "LabelEdit": obj.LabelEdit = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "PathSeparator": obj.PathSeparator = (string) XmlFormatter.Extract (subNode, typeof (string)); break;
				case "Scrollable": obj.Scrollable = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "SelectedImageIndex": obj.SelectedImageIndex = (int) XmlFormatter.Extract (subNode, typeof (int)); break;
				case "ShowLines": obj.ShowLines = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "ShowPlusMinus": obj.ShowPlusMinus = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "ShowRootLines": obj.ShowRootLines = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				// Format writes Sorted before Nodes, so for a document it produced, Sorted is
				// already set when the nodes below are added.
				case "Sorted": obj.Sorted = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				case "Nodes": 
					foreach (XmlElement n in subNode.ChildNodes) {
						// Each parsed element is cast to TreeNode and added at the end, in the
						// order the nodes were saved.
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
