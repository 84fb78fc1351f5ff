/*
 * Read-only scale, rotation, grid and name values a subject exposes for the plot status bar.
 */
using Drareno.Drawing;

namespace Drareno.Controls
{
	public interface IPlotStatusBarSubject
	{
		bool     AutoScale {get; }
		double   ScaleFactor {get; }
		int      Rotation {get; }
		GridInfo GridInfo {get; }
		string   SubjectName {get; }
	}
}
