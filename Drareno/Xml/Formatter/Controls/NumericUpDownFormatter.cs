/*
 * Adds NumericUpDown's number settings to the up-down formatting. Format writes decimal places,
 * hexadecimal display, increment, range, thousands separator and value as child elements. Parse
 * sets them on the control base.Parse returns, in the order the elements appear.
 */
using System.Xml;
using System.Windows.Forms;


namespace Drareno.Xml.Formatter.Controls
{
	/// <summary>
	/// this class formats xml of a NumericUpDown
	/// </summary>
	public class NumericUpDownFormatter : UpDownBaseFormatter
	{
		#region Constructor
		/// <summary>
		/// Construct a new NumericUpDownFormatter
		/// </summary>
		public NumericUpDownFormatter()
		{
			SetType(typeof (NumericUpDown));
		}
		#endregion

		#region Public Overrides
		public override void  Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc,node,obj);
			XmlElement child = (XmlElement) node.LastChild;
			NumericUpDown ctrl = (NumericUpDown) obj;
			
			XmlFormatter.Append(doc, child, "DecimalPlaces", ctrl.DecimalPlaces);
			XmlFormatter.Append(doc, child, "Hexadecimal", ctrl.Hexadecimal);
			XmlFormatter.Append(doc, child, "Increment", ctrl.Increment);
			XmlFormatter.Append(doc, child, "Maximum", ctrl.Maximum);
			XmlFormatter.Append(doc, child, "Minimum", ctrl.Minimum);
			XmlFormatter.Append(doc, child, "ThousandsSeparator", ctrl.ThousandsSeparator);
			// Value is written after Maximum and Minimum because Parse applies elements in
			// document order and NumericUpDown rejects a value outside its range. With the default
			// 0 to 100, a stored range of 0 to 500 and value 300 loads, but reading 300 before the
			// range would throw.
			XmlFormatter.Append(doc, child, "Value", ctrl.Value);
		}
		
		public override object Parse(XmlElement elt)
		{
			NumericUpDown ctrl = (NumericUpDown) base.Parse(elt);
			// Names not listed fall through the switch, leaving elements the base formatter
			// handles untouched.
			foreach(XmlElement childElt in elt.ChildNodes) {
				switch(childElt.Name) {
					
					case "DecimalPlaces"	:	ctrl.DecimalPlaces = (int) XmlFormatter.Extract(childElt, typeof (int));
												break;
					case "Hexadecimal"	:	ctrl.Hexadecimal = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "Increment"	:	ctrl.Increment = (decimal) XmlFormatter.Extract(childElt, typeof (decimal));
												break;
					case "Maximum"	:	ctrl.Maximum = (decimal) XmlFormatter.Extract(childElt, typeof (decimal));
												break;
					case "Minimum"	:	ctrl.Minimum = (decimal) XmlFormatter.Extract(childElt, typeof (decimal));
												break;
					case "ThousandsSeparator"	:	ctrl.ThousandsSeparator = (bool) XmlFormatter.Extract(childElt, typeof (bool));
												break;
					case "Value"	:	ctrl.Value = (decimal) XmlFormatter.Extract(childElt, typeof (decimal));
												break;
				}
			}
			return ctrl;
		}
		#endregion
	}
}
