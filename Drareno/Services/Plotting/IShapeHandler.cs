/*
 * Declares drawing boxes, lines, circles, ellipses, polygons, arcs, text, numbers, images and
 * markers into the target named by a string path. It also declares setting the border, background
 * and shadow of a shape found by an x, y pair. Every method returns a bool.
 */
using System.Collections;

namespace Drareno.Services.Plotting {
	public interface IShapeHandler {
		bool SetShapeBorder (string path, float x, float y, string pen, string style, float rad);
		bool SetShapeBackground (string path, float x, float y, string brush);
		bool SetShapeShadow (string path, float x, float y, float offset);
		bool DrawBox (string path, string pen, float x, float y, float w, float h, float phi, float rad);
		bool DrawLine (string path, string pen, float x1, float y1, float x2, float y2);
		bool DrawCircle (string path, string pen, float x, float y, float rad);
		bool DrawEllipse (string path, string pen, float x, float y, float w, float h, float phi);
		/// <summary>
		/// The points argument is a non-generic IEnumerable, so this signature does not fix the
		/// element type of each point.
		/// </summary>
		bool DrawPolygon (string path, string pen, float x, float y, float phi, bool closed, bool spline, IEnumerable points);
		bool DrawArc (string path, string pen, float x, float y, float dia, float start, float end, bool closed);
		bool DrawString (string path, string text, float x, float y, float w, float h, float phi, string fnt, float fsz, string color, string style, int align, bool merge, int flags);
		/// <summary>
		/// DrawNumber takes both a text and a float num, with tstyle for the text and nstyle and
		/// digits for the number.
		/// </summary>
		bool DrawNumber (string path, string text, float num, float x, float y, float w, float h, float phi, string fnt, float fsz, string color, string tstyle, int align, int nstyle, int digits, int flags);
		bool DrawImage (string path, string image, float x, float y, float w, float h, float phi, int align, int imAlign, float imScale);
		bool DrawMarker (string path, string pen, string brush, Drareno.Drawing.MarkerId id, float x, float y, float size, float phi, bool fill);
	}
}
