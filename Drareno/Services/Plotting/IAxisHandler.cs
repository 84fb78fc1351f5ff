/*
 * Axis settings that all locate their target the same way: a frame path, an x, y position and an
 * axis bool lead every signature, followed by the value being set. SetOneAxisAtt passes a named
 * attribute with one string and two float arguments.
 */
namespace Drareno.Services.Plotting
{
	public interface IAxisHandler
	{
		bool SetAxisPos(string path, float x, float y, bool axis, float m);
		bool SetAxisPen(string path, float x, float y, bool axis, string pen);
		bool SetAxisRevMode(string path, float x, float y, bool axis, bool enableRev, int makeRev);
		bool SetAxisUnits(string path, float x, float y, bool axis, float fac, string units, float x0, float y0, int style);
		bool SetAxisMarker(string path, float x, float y, bool axis, int id, float x0, float y0);
		bool SetAxisAutoScale(string path, float x, float y, bool axis, bool auto);
		bool SetAxisShrink(string path, float x, float y, bool axis, float shrinkRef, float shrinkVal);
		bool SetOneAxisAtt(string path, float x, float y, bool axis, string att, string arg0, float arg1, float arg2);
		/// <summary>
		/// The three Tic methods also take ord after the axis bool, and pass pens, fonts and colors
		/// as strings.
		/// </summary>
		bool SetTicAtt(string path, float x, float y, bool axis, int ord, float raster, string pen, float len, int auto);
		bool SetTicLab(string path, float x, float y, bool axis, int ord, int frac, bool rtz, float offs, float phi);
		bool SetTicLabAtt(string path, float x, float y, bool axis, int ord, int each, string font, float fsz, string col, string style, int aln);
		bool SetTicGrid(string path, float x, float y, bool axis, int ord, float dis, string pen);
	}
}
