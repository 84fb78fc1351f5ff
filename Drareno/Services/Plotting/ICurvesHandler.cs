/*
 * Curve calls address a plot by frame path and an x, y position, then a curve by name. Plot
 * Context methods add, delete or clear curves and shifted curves; Curve Context methods add points
 * and legends and set attributes.
 */
using System.Collections;

using Drareno.Plotting;

namespace Drareno.Services.Plotting
{
	public interface ICurvesHandler
	{
		/// <summary>
		/// Plot Context, Level: 1
		/// </summary>
		bool AddCurve(string path, float x, float y, string name, bool closed);
		bool DelCurve(string path, float x, float y, string name);
		bool ClearCurve(string path, float x, float y, string name, bool closed);
		bool AddShiftedCurve(string path, float x, float y, string shifted, string curve);
		bool DelShiftedCurve(string path, float x, float y, string name);

		/// <summary>
		/// Curve Context, Level: 2
		/// </summary>
		bool AddPoints(string path, float x, float y, string name, IEnumerable points);
		/// <summary>
		/// Like AddPoints, AddLegend takes its points as a non-generic IEnumerable, so the
		/// signature fixes no element type.
		/// </summary>
		bool AddLegend(string path, float x, float y, string name, float m, bool at, int mrk, 
				           string pen, string target, int dir, int mod, IEnumerable points);
		bool DelLegend(string path, float x, float y, string name, float lgd);
		bool ClearLegend(string path, float x, float y, string name, float lgd);

		/// <summary>
		/// drawFlags is a CurveStyle flags value, so styles combine, e.g. DrawCurve | FillPositive
		/// = 1 + 16 = 17.
		/// </summary>
		bool SetCurveAtt(string path, float x, float y, string name, float devFac, 
				             bool scaleX, bool scaleY, bool scaleBad,
						     int crvAtt, int devAtt, int peakAtt, float peakLen, 
						     CurveStyle drawFlags, bool fill);

		/// <summary>
		/// Shifted curves take only a curve attribute and a shift, with no bad-point scaling,
		/// deviation or peak settings.
		/// </summary>
		bool SetShiftedCurveAtt(string path, float x, float y, string name, float devFac, 
								  bool scaleX, bool scaleY, 
								  int crvAtt, float shift);

		bool SetCurveOffset(string path, float x, float y, string name, float dx, float dy, int mrk);
		bool SetCurvePtAtt(string path, float x, float y, string name, int pnr, int crvAtt, int devAtt);

	}
}
