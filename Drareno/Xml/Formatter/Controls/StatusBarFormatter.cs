using System;
using System.Xml;
using System.Windows.Forms;
namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a StatusBar
	/// </summary>
	public class StatusBarFormatter : ControlFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new StatusBarFormatter
		/// </summary>
		public StatusBarFormatter()
		{
			// Registers StatusBar as the type this formatter handles.
			SetType(typeof (StatusBar));
		}
		#endregion
		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// base.Format appends the control element, and the settings and the Panels group nest
			// under it.
			XmlElement child = (XmlElement) node.LastChild;
			
			StatusBar ctrl = (StatusBar) obj;
			XmlFormatter.Append(doc, child, "ShowPanels", ctrl.ShowPanels);
			XmlFormatter.Append(doc, child, "SizingGrip", ctrl.SizingGrip);
			// With no panels, no Panels element is written, and Parse leaves the collection as
			// base.Parse built it.
			if (ctrl.Panels.Count > 0) {
				XmlElement group = doc.CreateElement("Panels");
				child.AppendChild(group);
				// Each panel goes through the general dispatcher, which picks
				// StatusBarPanelFormatter by type.
				foreach(StatusBarPanel panel in ctrl.Panels)
					XmlFormatter.Format(doc, group, panel);
			}
		}
		
		public override object Parse(XmlElement elt)
		{
			StatusBar ctrl = (StatusBar) base.Parse(elt);
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {

					case "ShowPanels"	:	ctrl.ShowPanels = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "SizingGrip"	:	ctrl.SizingGrip = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					// Panels are added in the order they were saved, which keeps their
					// left-to-right order. Each child must parse to a StatusBarPanel, or the cast
					// throws.
					case "Panels" :		foreach(XmlElement panelNode in childElt.ChildNodes) {
											StatusBarPanel panel = (StatusBarPanel) XmlFormatter.Parse(panelNode);
											ctrl.Panels.Add(panel);
										}
										break;
				}
			}
			return ctrl;
		}
		#endregion
	}
}
/***************************************************************/

// StatusBarPanel formatter class
namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a StatusBarPanel
	/// </summary>
	public class StatusBarPanelFormatter : XmlFormatterAbstr
	{
		#region Constructor
		/// <summary>
		/// Construct a new StatusBarPanelFormatter
		/// </summary>
		public StatusBarPanelFormatter()
		{
			// Registers StatusBarPanel, which is not a Control, so this formatter derives straight
			// from XmlFormatterAbstr.
			SetType(typeof (StatusBarPanel));
		}
		#endregion
		
		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// The panel's properties nest under the element that base.Format appended.
			XmlElement child = (XmlElement) node.LastChild;
			
			StatusBarPanel panel = (StatusBarPanel) obj;
			XmlFormatter.Append(doc, child, "Alignment", panel.Alignment);
			XmlFormatter.Append(doc, child, "AutoSize", panel.AutoSize);
			XmlFormatter.Append(doc, child, "BorderStyle", panel.BorderStyle);
			XmlFormatter.Append(doc, child, "MinWidth", panel.MinWidth);
			XmlFormatter.Append(doc, child, "Style", panel.Style);
			XmlFormatter.Append(doc, child, "Text", panel.Text);
			XmlFormatter.Append(doc, child, "ToolTipText", panel.ToolTipText);
			XmlFormatter.Append(doc, child, "Width", panel.Width);
		}
		
		public override object Parse(XmlElement elt)
		{
			// base.Parse provides the panel instance, and the loop below only sets properties on
			// it.
			StatusBarPanel panel = (StatusBarPanel) base.Parse(elt);
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {
					
					case "Alignment"	:	panel.Alignment = (HorizontalAlignment) XmlFormatter.Extract(childElt, typeof (HorizontalAlignment));
												break;
					case "AutoSize"	:	panel.AutoSize = (StatusBarPanelAutoSize) XmlFormatter.Extract(childElt, typeof (StatusBarPanelAutoSize));
												break;
					case "BorderStyle"	:	panel.BorderStyle = (StatusBarPanelBorderStyle) XmlFormatter.Extract(childElt, typeof (StatusBarPanelBorderStyle));
												break;
					case "MinWidth"	:	panel.MinWidth = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Style"	:	panel.Style = (StatusBarPanelStyle) XmlFormatter.Extract(childElt, typeof (StatusBarPanelStyle));
												break;
					case "Text"	:	panel.Text = (string) XmlFormatter.Extract(childElt, typeof (string));
												break;
					case "ToolTipText"	:	panel.ToolTipText = (string) XmlFormatter.Extract(childElt, typeof (string));
												break;
					case "Width"	:	panel.Width = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
				}
			}
			return panel;
		}
		#endregion
	}
}
/***************************************************************/

// Cursor formater
namespace Drareno.Xml.Formatter.Controls
{
	public class CursorFormatter : XmlFormatterAbstr
	{
		#region Constructor
		
		/// Construct a new CursorFormatter
		public CursorFormatter()
		{
			// Registers Cursor as the type this formatter handles.
			SetType(typeof (Cursor));
		}
		#endregion

		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			Cursor cursor = (Cursor) obj;
			// Unlike the others, this formatter does not call base.Format. It writes a single
			// element named by FormatName, carrying the Handle attribute and, for a standard
			// cursor, its name in Cursors. A handle is valid only in the process that wrote it.
			XmlElement child = doc.CreateElement(FormatName);
			child.SetAttribute("Handle", XmlUtil.FromInt(cursor.Handle.ToInt32()));
			foreach (System.Reflection.PropertyInfo p in typeof(Cursors).GetProperties())
				if ((Cursor) p.GetValue(null, null) == cursor)
					child.SetAttribute("Name", p.Name);
			node.AppendChild(child);
		}
		
		public override object Parse(XmlElement elt)
		{
			// The cursor is the standard one of the stored name; an older file without a name
			// gives the standard cursor of the same handle. Any other handle belonged to the
			// writing process, so null is returned and the control keeps its default cursor.
			string name = elt.GetAttribute("Name");
			int handle = XmlUtil.ToInt(elt.GetAttribute("Handle"));
			foreach (System.Reflection.PropertyInfo p in typeof(Cursors).GetProperties())
			{
				Cursor cursor = (Cursor) p.GetValue(null, null);
				if (name.Length > 0 ? p.Name == name : cursor.Handle.ToInt32() == handle)
					return cursor;
			}
			return null;
		}
		#endregion
	}
}
