/*
 * Maps Point3D to an element with X, Y and Z float attributes, and Direction3D to one with Lat and
 * Lon double attributes. Each Format appends one child to the given node, and each Parse builds a
 * new instance from those attributes.
 */
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml;

namespace Drareno.Drawing3D.Xml
{
	public class Point3DFormatter : XmlFormatterAbstr
	{
		public Point3DFormatter() {
			SetType(typeof(Point3D));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			Point3D pt = (Point3D)obj;
			XmlElement eltPt = doc.CreateElement(FormatName);
			node.AppendChild(eltPt);
			eltPt.SetAttribute("X", XmlUtil.FromFloat(pt.X));
			eltPt.SetAttribute("Y", XmlUtil.FromFloat(pt.Y));
			eltPt.SetAttribute("Z", XmlUtil.FromFloat(pt.Z));
		}

		public override object Parse(XmlElement elt) {
			float x = XmlUtil.ToFloat(elt.GetAttribute("X"));
			float y = XmlUtil.ToFloat(elt.GetAttribute("Y"));
			float z = XmlUtil.ToFloat(elt.GetAttribute("Z"));
			return new Point3D(x,y,z);
		}
	}


	public class Dir3DFormatter : XmlFormatterAbstr
	{
		public Dir3DFormatter() {
			SetType(typeof(Direction3D));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			Direction3D dir = (Direction3D)obj;
			XmlElement eltDir = doc.CreateElement(FormatName);
			node.AppendChild(eltDir);
			eltDir.SetAttribute("Lat", XmlUtil.FromDouble(dir.Lat));
			eltDir.SetAttribute("Lon", XmlUtil.FromDouble(dir.Lon));
		}

		/// <summary>
		/// Lat and Lon round-trip as doubles, unlike the float coordinates of Point3D.
		/// </summary>
		public override object Parse(XmlElement elt) {
			double lat = XmlUtil.ToDouble(elt.GetAttribute("Lat"));
			double lon = XmlUtil.ToDouble(elt.GetAttribute("Lon"));
			return new Direction3D(lat, lon);
		}
	}

}
