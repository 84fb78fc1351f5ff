/*
 * Carries a TrackBar's steps, range, value, orientation and tick settings to and from XML on top
 * of ControlFormatter. Parse keeps the control's size aside while it sets the other properties and
 * applies it last. It takes that size from a Bounds element when one is present.
 */
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class fomrats xml of a TrackBar
	/// </summary>
	public class TrackBarFormatter : ControlFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new TrackBarFormatter
		/// </summary>
		public TrackBarFormatter()
		{
			SetType(typeof (TrackBar));
		}
		#endregion
		
		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			XmlElement child = (XmlElement) node.LastChild;

			TrackBar ctrl = (TrackBar) obj;
			XmlFormatter.Append(doc, child, "AutoSize", ctrl.AutoSize);
			XmlFormatter.Append(doc, child, "LargeChange", ctrl.LargeChange);
			XmlFormatter.Append(doc, child, "SmallChange", ctrl.SmallChange);
			XmlFormatter.Append(doc, child, "Maximum", ctrl.Maximum);
			XmlFormatter.Append(doc, child, "Minimum", ctrl.Minimum);
			// Value follows Maximum and Minimum so that, when Parse replays them in order, the
			// range already admits it, since TrackBar rejects an out-of-range value.
			XmlFormatter.Append(doc, child, "Value", ctrl.Value);
			XmlFormatter.Append(doc, child, "Orientation", ctrl.Orientation);
			XmlFormatter.Append(doc, child, "TickFrequency", ctrl.TickFrequency);
			XmlFormatter.Append(doc, child, "TickStyle", ctrl.TickStyle);
		}
		
		public override object Parse(XmlElement elt)
		{
			TrackBar ctrl = (TrackBar) base.Parse(elt);
			// Starts as the size base.Parse left on the control, so without a Bounds element the
			// final assignment writes the same size back.
			Size s = ctrl.Size;
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {

					// Only the size of the stored rectangle is kept: Bounds of 10, 20, 200, 80
					// gives s = 200 × 80, and the location is not used here.
					case "Bounds"	:	s = ((Rectangle) XmlFormatter.Extract(childElt, typeof (Rectangle))).Size;
												break;
					case "AutoSize"	:	ctrl.AutoSize = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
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
					case "Orientation"	:	ctrl.Orientation = (Orientation) XmlFormatter.Extract(childElt, typeof (Orientation));
												break;
					case "TickFrequency"	:	ctrl.TickFrequency = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "TickStyle"	:	ctrl.TickStyle = (TickStyle) XmlFormatter.Extract(childElt, typeof (TickStyle));
												break;
				}
			}
			// Applied after every property in the loop, since AutoSize lets the track bar size
			// itself along the dimension set by Orientation.
			ctrl.Size = s;
			return ctrl;
		}
		#endregion
	}
}
