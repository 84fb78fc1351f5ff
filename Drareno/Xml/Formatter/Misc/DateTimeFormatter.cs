/*
 * Stores a DateTime as a single Ticks attribute and rebuilds it from those ticks.
 */
using System;
using System.Xml;

using Drareno.Logging;

namespace Drareno.Xml.Formatter.Misc
{
	public class DateTimeFormatter : XmlFormatterAbstr
	{
		
		#region Construction

		public DateTimeFormatter() : base()
		{
			SetType( typeof(DateTime));
		}
	
		#endregion

		#region XmlFormatterAbstr Overrides

		public override void Format(
			XmlDocument doc, XmlElement node, object obj)
		{
			DateTime cal = (DateTime)obj;

			XmlElement elt = doc.CreateElement(this.FormatName);
			elt.SetAttribute("Ticks", cal.Ticks.ToString() );

			node.AppendChild(elt);
		}

		public override object Parse(XmlElement elt)
		{
			// Only the ticks are kept, so the parsed value always has DateTimeKind.Unspecified,
			// whatever kind was formatted, and no time zone conversion happens.
			long ticks = long.Parse( elt.GetAttribute("Ticks"), 
				System.Globalization.NumberStyles.Integer);
			return new DateTime(ticks);
		}
	
		#endregion
	} // class

} // namespace
