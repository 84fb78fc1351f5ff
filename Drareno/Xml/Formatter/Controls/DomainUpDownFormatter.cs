/*
 * Saves a DomainUpDown's SelectedIndex, Sorted, Wrap and items inside the element the base
 * formatter appends, and reads them back in Parse. Items go one by one through XmlFormatter.Format
 * into an Items group. Parse rebuilds each item through XmlFormatter.Parse and sets the selection
 * last.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;

namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a DomainUpDown
	/// </summary>
	public class DomainUpDownFormatter : UpDownBaseFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new DomainUpDownFormatter
		/// </summary>
		public DomainUpDownFormatter()
		{
			SetType(typeof (DomainUpDown));
		}
		#endregion

		#region Public Ovverides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// Expects base.Format to have appended this control's element as node's last child.
			XmlElement child = (XmlElement) node.LastChild;
			
			DomainUpDown ctrl = (DomainUpDown) obj;
			XmlFormatter.Append(doc, child, "SelectedIndex", ctrl.SelectedIndex);
			XmlFormatter.Append(doc, child, "Sorted", ctrl.Sorted);
			XmlFormatter.Append(doc, child, "Wrap", ctrl.Wrap);
			if (ctrl.Items.Count > 0) {
				XmlElement group = doc.CreateElement("Items");
				child.AppendChild(group);
				foreach(object item in ctrl.Items) {
					// An item is written only if its type has a public parameterless constructor,
					// so the stored list can be shorter than Items.
					ConstructorInfo ci = item.GetType().GetConstructor(Type.EmptyTypes);
					if (ci != null && ci.IsPublic) {
						XmlFormatter.Format(doc, group, item);
					}
				}
			}
		}
		
		public override object Parse(XmlElement elt)
		{
			DomainUpDown ctrl = (DomainUpDown) base.Parse(elt);
			// SelectedIndex is held until the items have been added.
			int selectedIndex = -1;
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {
					
					case "SelectedIndex"	:	selectedIndex = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Sorted"	:	ctrl.Sorted = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "Wrap"	:	ctrl.Wrap = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
						case "Items" :	foreach(XmlElement itemNode in childElt.ChildNodes) {
											object o = XmlFormatter.Parse(itemNode);
											ctrl.Items.Add(o);
										}
										break;
				}
			}
			// A saved index outside the rebuilt list is dropped: with 2 items read back, a stored
			// 3 leaves the control's default selection.
			if (selectedIndex != -1 && selectedIndex < ctrl.Items.Count) {
				ctrl.SelectedIndex = selectedIndex;
			}
			return ctrl;
		}
		#endregion
	}
}
