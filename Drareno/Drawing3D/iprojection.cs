/*
 * Turns IPoint3D points into 2D values: per-axis view coordinates, a window point, and screen
 * points. Window rectangle, validity, scale and offset are read-only here; ResetWindow,
 * MapWindowToScreen and the array overload of ProjectToScreen return nothing.
 */
using System.ComponentModel;
using System.Drawing;

using Drareno.Drawing;

using XmlElem = System.Xml.XmlElement;


namespace Drareno.Drawing3D
{
	/// <summary>
	/// Zusammenfassung für IProjection.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IProjection
	{
		RectangleF Window { get; }
		bool IsWindowValid { get; }
		float WindowScale { get; }
		PointF WindowOffset {get;}

		 float ProjectToViewX(IPoint3D p);
		 float ProjectToViewY(IPoint3D p);
		 float ProjectToViewZ(IPoint3D p);
		 void ProjectToView(IPoint3D p);

		 PointF ProjectToWindow(IPoint3D p);
		 void ResetWindow();
		 void MapWindowToScreen(RectangleF size);
		 void ProjectToScreen(PointF[] pa);
		 PointF ProjectToScreen(PointF p2);
		
	}

}
