/*
 * Adds a ProgressBar's range, step and current value to the control element written by
 * ControlFormatter, and Parse sets them back by element name on the bar that base.Parse returns.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a ProgressBar
	/// </summary>
	public class ProgressBarFormatter : ControlFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new ProgressBarFormatter
		/// </summary>
		public ProgressBarFormatter()
		{
			SetType(typeof (ProgressBar));
		}
		#endregion
		
		#region Public Ovverides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			XmlElement child = (XmlElement) node.LastChild;
			
			ProgressBar ctrl = (ProgressBar) obj;
			XmlFormatter.Append(doc, child, "Maximum", ctrl.Maximum);
			XmlFormatter.Append(doc, child, "Minimum", ctrl.Minimum);
			XmlFormatter.Append(doc, child, "Step", ctrl.Step);
			// Value goes last so the range is set before it on load. With the default 0 to 100, a
			// stored 200 to 400 with value 250 loads, whereas 250 read first would be out of
			// range.
			XmlFormatter.Append(doc, child, "Value", ctrl.Value);
		}
		
		public override object Parse(XmlElement elt)
		{
			ProgressBar ctrl = (ProgressBar) base.Parse(elt);
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {

					case "Maximum"	:	ctrl.Maximum = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Minimum"	:	ctrl.Minimum = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Step"	:	ctrl.Step = (int) XmlFormatter.Extract(childElt, typeof (int));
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
