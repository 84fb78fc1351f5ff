/*
 * Persists a ToolBar's look and behaviour settings, such as appearance, border, button size and
 * text alignment, as child elements inside the element ControlFormatter writes. Parse reads each
 * one back onto the toolbar base.Parse returns. Extract is given the property's type for every
 * element, and its result is cast to that type.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a ToolBar
	/// </summary>
	public class ToolBarFormatter : ControlFormatter
	{
		#region Constructor
		
		/// Construct a new ToolBarFormatter
		public ToolBarFormatter()
		{
			SetType(typeof (ToolBar));
		}
		#endregion
		
		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// The settings go under the element base.Format added as node's last child, not under
			// node itself.
			XmlElement child = (XmlElement) node.LastChild;
			
			ToolBar ctrl = (ToolBar) obj;
			XmlFormatter.Append(doc, child, "Appearance", ctrl.Appearance);
			XmlFormatter.Append(doc, child, "AutoSize", ctrl.AutoSize);
			XmlFormatter.Append(doc, child, "BorderStyle", ctrl.BorderStyle);
			XmlFormatter.Append(doc, child, "ButtonSize", ctrl.ButtonSize);
			XmlFormatter.Append(doc, child, "Divider", ctrl.Divider);
			XmlFormatter.Append(doc, child, "DropDownArrows", ctrl.DropDownArrows);
			XmlFormatter.Append(doc, child, "ShowToolTips", ctrl.ShowToolTips);
			XmlFormatter.Append(doc, child, "TextAlign", ctrl.TextAlign);
			XmlFormatter.Append(doc, child, "Wrappable", ctrl.Wrappable);
		}
		
		public override object Parse(XmlElement elt)
		{
			ToolBar ctrl = (ToolBar) base.Parse(elt);
			// Elements are applied in document order and names outside the switch are skipped, so
			// a file lacking any of these keeps the toolbar's value from base.Parse.
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {

					// Each enum case casts Extract's result to the property's enum type; a result
					// of any other type fails the cast with InvalidCastException.
					case "Appearance" :		ctrl.Appearance = (ToolBarAppearance) XmlFormatter.Extract(childElt, typeof (ToolBarAppearance));
												break;
					case "AutoSize" :		ctrl.AutoSize = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "BorderStyle":		ctrl.BorderStyle = (BorderStyle) XmlFormatter.Extract(childElt, typeof (BorderStyle));
												break;
					case "ButtonSize" :		ctrl.ButtonSize = (Size) XmlFormatter.Extract(childElt, typeof (Size));
												break;
					case "Divider" :		ctrl.Divider = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "DropDownArrows" :		ctrl.DropDownArrows = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "ShowToolTips" :		ctrl.ShowToolTips = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "TextAlign" :		ctrl.TextAlign = (ToolBarTextAlign) XmlFormatter.Extract(childElt, typeof (ToolBarTextAlign));
												break;
					case "Wrappable" :		ctrl.Wrappable = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
				}
			}
			return ctrl;
		}
		#endregion
	}
}
