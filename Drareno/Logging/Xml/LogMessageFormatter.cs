/*
 * Converts a LogMessage to and from one XML element whose attributes hold its fields. Format
 * appends that element under the given node, and Parse rebuilds a message from it. The exception
 * is never written, and Parse passes null for it, so it is lost on a round trip.
 */
using System;
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Services;
using Drareno.Services.Log;

namespace Drareno.Logging.Xml
{
	internal class LogMessageFormatter : XmlFormatterAbstr 
	{
		public LogMessageFormatter() 
		{
			SetType(typeof(LogMessage));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			LogMessage m = (LogMessage) obj;
			XmlElement elt = doc.CreateElement(FormatName);
			elt.SetAttribute("Index", XmlUtil.FromInt(m.ImageIndex));
			elt.SetAttribute("Level", m.LogLevel);
			elt.SetAttribute("TimeStamp", m.TimeStamp);
			elt.SetAttribute("Thread", m.Thread);
			elt.SetAttribute("Assembly", m.Assembly);
			// The attribute is spelled "NameSpace", and Parse must use the same spelling.
			elt.SetAttribute("NameSpace", m.Namespace);
			elt.SetAttribute("Source", m.Source);
			elt.SetAttribute("Text", m.Text);
			node.AppendChild(elt);
		}

		public override object Parse(XmlElement elt)
		{
			int index = XmlUtil.ToInt(elt.GetAttribute("Index"));
			// XmlElement.GetAttribute returns an empty string for a missing attribute, so an
			// absent field becomes "" rather than null.
			string level = elt.GetAttribute("Level");
			string ts = elt.GetAttribute("TimeStamp");
			string thread = elt.GetAttribute("Thread");
			string ass = elt.GetAttribute("Assembly");
			string spc = elt.GetAttribute("NameSpace");
			string src = elt.GetAttribute("Source");
			string txt = elt.GetAttribute("Text");

			return new LogMessage(index, level, ts, thread, ass, spc, src, txt, null);
		}	
	}
}
