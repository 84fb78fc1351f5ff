/*
 * Writes a TriPar2Projection as a Rotate child holding X and Z values and a Scale child holding X,
 * Y and Z factors. Parse starts from a new default projection and overwrites only the groups whose
 * child element exists.
 */
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml;

namespace Drareno.Drawing3D.Xml
{
	public class TriPar2ProjFormatter : XmlFormatterAbstr
	{
		public TriPar2ProjFormatter() {
			SetType(typeof(TriPar2Projection));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			TriPar2Projection proj = (TriPar2Projection)obj;
			XmlElement eltProj = doc.CreateElement(FormatName);
			node.AppendChild(eltProj);
			XmlElement eltRotate = doc.CreateElement("Rotate");
			eltProj.AppendChild(eltRotate);
			eltRotate.SetAttribute("X", XmlUtil.FromFloat(proj.RotateX));
			eltRotate.SetAttribute("Z", XmlUtil.FromFloat(proj.RotateZ));
			XmlElement eltScale = doc.CreateElement("Scale");
			eltProj.AppendChild(eltScale);
			eltScale.SetAttribute("X", XmlUtil.FromFloat(proj.ScaleX));
			eltScale.SetAttribute("Y", XmlUtil.FromFloat(proj.ScaleY));
			eltScale.SetAttribute("Z", XmlUtil.FromFloat(proj.ScaleZ));
		}

		public override object Parse(XmlElement elt) {
			// A missing Rotate or Scale element keeps whatever values the TriPar2Projection
			// constructor set, rather than zeros.
			TriPar2Projection proj = new TriPar2Projection();
			XmlElement eltRotate = elt["Rotate"];
			if (eltRotate != null) {
				proj.RotateX = XmlUtil.ToFloat(eltRotate.GetAttribute("X"));
				proj.RotateZ = XmlUtil.ToFloat(eltRotate.GetAttribute("Z"));
			}
			XmlElement eltScale = elt["Scale"];
			if (eltScale != null) {
				proj.ScaleX = XmlUtil.ToFloat(eltScale.GetAttribute("X"));
				proj.ScaleY = XmlUtil.ToFloat(eltScale.GetAttribute("Y"));
				proj.ScaleZ = XmlUtil.ToFloat(eltScale.GetAttribute("Z"));
			}
			return proj;
		}
	}

}
