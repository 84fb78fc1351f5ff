/*
 * 3D shape given by two values per axis, projected and drawn with a caller-supplied IProjection
 * and exposing its Point3D points. Set takes its six values grouped by axis: x0, x1, y0, y1, z0,
 * z1.
 */
using System.ComponentModel;
using System.Drawing;
using Drareno.Drawing;

using XmlElem = System.Xml.XmlElement;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Zusammenfassung für IShape3D.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IShape3D
	{
		float X0 {get; set;}
		float X1 {get; set;}

		float Y0 {get; set;}
		float Y1 {get; set;}

		float Z0 {get; set;}
		float Z1 {get; set;}

		Point3D[] Points {get; }

		void Set(float x0, float x1, float y0, float y1, float z0, float z1);
		 void ProjectToWindow(IProjection project);
		 void Draw(Graphics g, Pen pen, IProjection project);
	}

}
