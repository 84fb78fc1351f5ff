/*
 * Stores a Matrix as six float attributes on one element and rebuilds it with the six-argument
 * constructor.
 */
using System.Xml;
using System.Drawing.Drawing2D;

namespace Drareno.Xml.Formatter.Drawing
{
	public class MatrixFormatter : XmlFormatterAbstr
	{

		#region Construction

		public MatrixFormatter() 
			: base()
		{
			SetType( typeof(Matrix) );
		}

		#endregion

		#region XMLFormatter Overrides

		public override void Format(XmlDocument doc, 
			XmlElement node, object obj)
		{
			Matrix m = (Matrix)obj;

			XmlElement mElt = doc.CreateElement(FormatName);
			// Elements returns the values in the order M11, M12, M21, M22, DX, DY, matching the
			// constructor in Parse; the identity matrix is written as 1, 0, 0, 1, 0, 0.
			float[] matrix = m.Elements;
			mElt.SetAttribute("M11", XmlUtil.FromFloat(matrix[0]));
			mElt.SetAttribute("M12", XmlUtil.FromFloat(matrix[1]));
			mElt.SetAttribute("M21", XmlUtil.FromFloat(matrix[2]));
			mElt.SetAttribute("M22", XmlUtil.FromFloat(matrix[3]));
			mElt.SetAttribute("DX", XmlUtil.FromFloat(matrix[4]));
			mElt.SetAttribute("DY", XmlUtil.FromFloat(matrix[5]));

			node.AppendChild( mElt);
		}

		public override object Parse(XmlElement elt)
		{
			float m11 = XmlUtil.ToFloat( elt.GetAttribute("M11") );
			float m12 = XmlUtil.ToFloat( elt.GetAttribute("M12") );
			float m21 = XmlUtil.ToFloat( elt.GetAttribute("M21") );
			float m22 = XmlUtil.ToFloat( elt.GetAttribute("M22") );
			float dx  = XmlUtil.ToFloat( elt.GetAttribute("DX")  );
			float dy  = XmlUtil.ToFloat( elt.GetAttribute("DY")  );

			// A scale by 2 with an offset of 5, 3 round-trips as M11=2, M12=0, M21=0, M22=2, DX=5,
			// DY=3.
			Matrix m = new Matrix( m11, m12, m21, m22, dx, dy );

			return m;
		}
	
		#endregion

	} // class

} // namespace
