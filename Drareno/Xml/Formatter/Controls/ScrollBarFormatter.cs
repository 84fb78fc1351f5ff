/*
 * Records a ScrollBar's step sizes, range and position under the element ControlFormatter appends.
 * Parse restores them by element name onto the scroll bar base.Parse returns, in the order the
 * elements were written.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a ScrollBar
	/// </summary>
	public class ScrollBarFormatter : ControlFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new ScrollBarFormatter
		/// </summary>
		public ScrollBarFormatter()
		{
			SetType(typeof (ScrollBar));
		}
		#endregion

		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			XmlElement child = (XmlElement) node.LastChild;
			
			ScrollBar ctrl = (ScrollBar) obj;
			XmlFormatter.Append(doc, child, "LargeChange", ctrl.LargeChange);
			XmlFormatter.Append(doc, child, "SmallChange", ctrl.SmallChange);
			XmlFormatter.Append(doc, child, "Maximum", ctrl.Maximum);
			XmlFormatter.Append(doc, child, "Minimum", ctrl.Minimum);
			// Value is written after Maximum and Minimum because a ScrollBar throws when given a
			// value outside its range, and Parse replays the elements in this order.
			XmlFormatter.Append(doc, child, "Value", ctrl.Value);
		}
		
		public override object Parse(XmlElement elt)
		{
			ScrollBar ctrl = (ScrollBar) base.Parse(elt);
			// Every child of elt must be an element node, since the foreach casts each one to
			// XmlElement.
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {

					case "LargeChange"	:	ctrl.LargeChange = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "SmallChange"	:	ctrl.SmallChange = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Maximum"	:	ctrl.Maximum = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Minimum"	:	ctrl.Minimum = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Value"	:	ctrl.Value = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
				}
			}
			return ctrl;
		}
		#endregion
	}
}
