/*
 * Serializes a Transform3D as three row elements X, Y and Z, each holding three matrix
 * coefficients and a translation taken from the twelve-value array returned by ToArray. Parse
 * rebuilds the transform from the same layout and index mapping.
 */
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml;

namespace Drareno.Drawing3D.Xml
{
	public class TransformFormatter : XmlFormatterAbstr
	{
		public TransformFormatter() {
			SetType(typeof(Transform3D));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			Transform3D trans = (Transform3D)obj;
			XmlElement eltTrans = doc.CreateElement(FormatName);
			node.AppendChild(eltTrans);
			// Row r uses array indices 4r to 4r+3 with the translation last: index 7 is ty and
			// index 8 is m31. Parse reads the values back with the same indices.
			double[] mat = trans.ToArray();
			XmlElement eltX = doc.CreateElement("X");
			eltTrans.AppendChild(eltX);
			eltX.SetAttribute("m11", XmlUtil.FromDouble(mat[0]));
			eltX.SetAttribute("m12", XmlUtil.FromDouble(mat[1]));
			eltX.SetAttribute("m13", XmlUtil.FromDouble(mat[2]));
			eltX.SetAttribute("tx", XmlUtil.FromDouble(mat[3]));
			XmlElement eltY = doc.CreateElement("Y");
			eltTrans.AppendChild(eltY);
			eltY.SetAttribute("m21", XmlUtil.FromDouble(mat[4]));
			eltY.SetAttribute("m22", XmlUtil.FromDouble(mat[5]));
			eltY.SetAttribute("m23", XmlUtil.FromDouble(mat[6]));
			eltY.SetAttribute("ty", XmlUtil.FromDouble(mat[7]));
			XmlElement eltZ = doc.CreateElement("Z");
			eltTrans.AppendChild(eltZ);
			eltZ.SetAttribute("m31", XmlUtil.FromDouble(mat[8]));
			eltZ.SetAttribute("m32", XmlUtil.FromDouble(mat[9]));
			eltZ.SetAttribute("m33", XmlUtil.FromDouble(mat[10]));
			eltZ.SetAttribute("tz", XmlUtil.FromDouble(mat[11]));
		}

		public override object Parse(XmlElement elt) {
			// All twelve entries start at 0, so a missing row element leaves its three
			// coefficients and its translation at zero in the rebuilt transform.
			double[] trans = new double[12];
			XmlElement eltX = elt["X"];
			if (eltX != null) {
				trans[0] = XmlUtil.ToDouble(eltX.GetAttribute("m11"));
				trans[1] = XmlUtil.ToDouble(eltX.GetAttribute("m12"));
				trans[2] = XmlUtil.ToDouble(eltX.GetAttribute("m13"));
				trans[3] = XmlUtil.ToDouble(eltX.GetAttribute("tx"));
			}
			XmlElement eltY = elt["Y"];
			if (eltY != null) {
				trans[4] = XmlUtil.ToDouble(eltY.GetAttribute("m21"));
				trans[5] = XmlUtil.ToDouble(eltY.GetAttribute("m22"));
				trans[6] = XmlUtil.ToDouble(eltY.GetAttribute("m23"));
				trans[7] = XmlUtil.ToDouble(eltY.GetAttribute("ty"));
			}
			XmlElement eltZ = elt["Z"];
			if (eltZ != null) {
				trans[8] = XmlUtil.ToDouble(eltZ.GetAttribute("m31"));
				trans[9] = XmlUtil.ToDouble(eltZ.GetAttribute("m32"));
				trans[10] = XmlUtil.ToDouble(eltZ.GetAttribute("m33"));
				trans[11] = XmlUtil.ToDouble(eltZ.GetAttribute("tz"));
			}
			return new Transform3D(trans);
		}
	}

}
