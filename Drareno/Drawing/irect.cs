/*
 * Sized shape: Width and Height plus Set overloads from explicit values with angle phi, a RectF or
 * a RectangleF.
 */
using System.Drawing;

namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IRectangle.
	/// </summary>

	public interface IRect : IShape
	{
		float Width {get; set; }
		float Height {get; set;}
		void Set(float x, float y, float w, float h, float phi);
		void Set(RectF r);
		void Set(RectangleF r);
		RectangleF Bounds {get; }
	}
}
