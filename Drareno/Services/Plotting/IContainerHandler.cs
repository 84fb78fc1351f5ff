/*
 * Defines named drawing resources, colors, pens, brushes, fonts and images, each under a name
 * given first, while markers and point attributes use int ids. DfnFillBrush takes a bool and three
 * strings but no name.
 */
using System.Drawing;

using Drareno.Drawing;

namespace Drareno.Services.Plotting
{
	public interface IContainerHandler
	{
		bool DfnColor(string name, string color);
		bool DfnPen(string name, string color, float width, string dash, string align);
		bool DfnPenFromBrush(string name, string brush, float width);
		bool DfnBrush(string name, string color);
		bool DfnFillBrush(bool hill, string hatch, string fore, string back);
		bool DfnHatchBrush(string name, string style, string fore, string back);
		bool DfnGradientBrush(string name, RectangleF bounds, string start, string end, float angle, string wrap);
		bool DfnTextureBrush(string name, string texture, float scale, string wrap);
		bool DfnFont(string name, string font);
		bool DfnImage(string name, string file);
		/// <summary>
		/// DfnImageSearchPath takes a path and an int mode; ClearImagePath takes nothing.
		/// </summary>
		bool DfnImageSearchPath(string path, int mode);
		bool ClearImagePath();
		bool DfnMarker(int id, string pen, MarkerId marker, float size, float phi, bool fill);
		bool DfnPointAtt(int id, string pen, int markerId, bool peak);
		bool DfnBadPointAtt(int id, int pid);
	}
}
