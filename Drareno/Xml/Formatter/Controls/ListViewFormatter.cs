/*
 * Writes a ListView's display and selection settings as named child elements and reads them back
 * onto a ListView. Format lets the ControlFormatter base write the shared control data first, then
 * adds seventeen ListView properties to the element the base appended last. Parse lets the base
 * build the ListView, then walks the child elements and assigns each property whose name it knows.
 * Values go through XmlFormatter.Append and XmlFormatter.Extract, so the element names in the two
 * methods must match.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
public class ListViewFormatter : ControlFormatter
{
	public ListViewFormatter () { 
		SetType (typeof(ListView));
	}
	
	public override void Format (XmlDocument doc, XmlElement node, object obj) 
	{
		base.Format (doc, node, obj);
		
		// After base.Format returns, node's last child is taken as this object's element and the
		// properties go inside it, so nothing may be appended to node between the two steps.
		XmlElement typenode = (XmlElement) node.LastChild;
		ListView parsedComp = (ListView) obj;
		
		XmlFormatter.Append (doc, typenode, "Activation", parsedComp.Activation);
		XmlFormatter.Append (doc, typenode, "Alignment", parsedComp.Alignment);
		XmlFormatter.Append (doc, typenode, "AllowColumnReorder", parsedComp.AllowColumnReorder);
		XmlFormatter.Append (doc, typenode, "AutoArrange", parsedComp.AutoArrange);
		XmlFormatter.Append (doc, typenode, "BorderStyle", parsedComp.BorderStyle);
		XmlFormatter.Append (doc, typenode, "CheckBoxes", parsedComp.CheckBoxes);
		XmlFormatter.Append (doc, typenode, "FullRowSelect", parsedComp.FullRowSelect);
		XmlFormatter.Append (doc, typenode, "GridLines", parsedComp.GridLines);
		XmlFormatter.Append (doc, typenode, "HeaderStyle", parsedComp.HeaderStyle);
		XmlFormatter.Append (doc, typenode, "HideSelection", parsedComp.HideSelection);
		XmlFormatter.Append (doc, typenode, "HoverSelection", parsedComp.HoverSelection);
		XmlFormatter.Append (doc, typenode, "LabelEdit", parsedComp.LabelEdit);
		XmlFormatter.Append (doc, typenode, "LabelWrap", parsedComp.LabelWrap);
		XmlFormatter.Append (doc, typenode, "MultiSelect", parsedComp.MultiSelect);
		XmlFormatter.Append (doc, typenode, "Scrollable", parsedComp.Scrollable);
		XmlFormatter.Append (doc, typenode, "Sorting", parsedComp.Sorting);
		XmlFormatter.Append (doc, typenode, "View", parsedComp.View);
		
	}
	
	public override object Parse (XmlElement elt)
	{
		// base.Parse supplies the ListView; the loop below sets the ListView-specific properties
		// on that same object.
		ListView obj = (ListView) base.Parse (elt);
		
		// Every child must be an element because foreach casts each node to XmlElement, so a text
		// or comment child would throw InvalidCastException. Names with no case are skipped, and a
		// repeated name is applied again, so the later one wins.
		foreach (XmlElement subNode in elt.ChildNodes) 
		{
			switch (subNode.Name) {
				 // Extract is given the property's type so the text comes back as that enum or
				 // bool; the cast fails if it returns anything else.
				 case "Activation": obj.Activation = (ItemActivation) XmlFormatter.Extract (subNode, typeof (ItemActivation)); break;
				 case "Alignment": obj.Alignment = (ListViewAlignment) XmlFormatter.Extract (subNode, typeof (ListViewAlignment)); break;
				 case "AllowColumnReorder": obj.AllowColumnReorder = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "AutoArrange": obj.AutoArrange = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "BorderStyle": obj.BorderStyle = (BorderStyle) XmlFormatter.Extract (subNode, typeof (BorderStyle)); break;
				 case "CheckBoxes": obj.CheckBoxes = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "FullRowSelect": obj.FullRowSelect = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "GridLines": obj.GridLines = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "HeaderStyle": obj.HeaderStyle = (ColumnHeaderStyle) XmlFormatter.Extract (subNode, typeof (ColumnHeaderStyle)); break;
				 case "HideSelection": obj.HideSelection = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "HoverSelection": obj.HoverSelection = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "LabelEdit": obj.LabelEdit = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "LabelWrap": obj.LabelWrap = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "MultiSelect": obj.MultiSelect = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "Scrollable": obj.Scrollable = (bool) XmlFormatter.Extract (subNode, typeof (bool)); break;
				 case "Sorting": obj.Sorting = (SortOrder) XmlFormatter.Extract (subNode, typeof (SortOrder)); break;
				 case "View": obj.View = (View) XmlFormatter.Extract (subNode, typeof (View)); break;
			}
		}
		return obj;
	}
}
}
