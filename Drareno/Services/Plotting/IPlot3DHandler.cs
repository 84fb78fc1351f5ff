/*
 * 3D and Cyl plot settings keyed by path: define a Cyl plot field, size and style plot views
 * selected by int id, lay out and project the field, set Cyl plot view bars, units, text, axes,
 * arrows, labels, Exc, projection and draw attributes, then add plots and curves and set their
 * order.
 */
using System.Collections;

using Drareno.Plotting3D;
using Drareno.Plotting3D.Cyl;

using Drareno.Drawing;
using Drareno.Drawing3D;


namespace Drareno.Services.Plotting
{
	public interface IPlot3DHandler
	{
		/// <summary>
		/// Plotdefinition
		/// </summary>
		bool DfnCylPlotFld(string path); 

		/// <summary>
		/// Plotview
		/// </summary>
		 bool SetPlotViewBounds(string path, int id, float x, float y, float w, float h);
		 /// <summary>
		 /// Spacing order l, r, t, b matches SetSpace and SpacingObserver.
		 /// </summary>
		 bool SetPlotViewSpacing(string path, int id, float l, float r, float t, float b);
		 bool SetPlotViewClip(string path, int id, bool clip);
		 /// <summary>
		 /// Here the border style is the BorderStyle type, where IFrameHandler.SetBorder passes a
		 /// string.
		 /// </summary>
		 bool SetPlotViewBorder(string path, int id, string pen, BorderStyle style, float radius);

		/// <summary>
		/// Plotfield
		/// </summary>
		 bool SetCylPlotFldAutoLayout(string path, float lColW, float rColW, float tRowH, 
										string hAln, string vAln);
		 bool SetCylPlotFldProjection(string path, float[] project);

		/// <summary>
		/// Cylplotview
		/// </summary>
		 bool SetCylPlotViewBar(string path, int id, float x, float y, float val, string pen, float tickLen);
		 bool SetCylPlotViewFactor(string path, int id, float factor);
		 bool SetCylPlotViewUnit(string path, int id, float x, float y, string label, int style, int fractDigits);
		 bool SetCylPlotViewTextAtt(string path, int id, string font, float fsz, string col, string style);
		 bool SetCylPlotViewAxisAtt(string path, int id, string axes, string axPen, float axLen, IPoint3D axPos);
		 bool SetCylPlotViewArrowAtt(string path, int id, float arrLen, int arrGrid);
		 bool SetCylPlotViewLabelAtt(string path, int id, int barAln, int labAln, float labOffs, int digits);
		 /// <summary>
		 /// Exc draw styles come as a string, while the projection attributes below take typed
		 /// CurveStyle3D and FillStyle3D values.
		 /// </summary>
		 bool SetCylPlotViewExcAtt(string path, string excPen, string excDrawStyles, float dotSize);
		 /// <summary>
		 /// draw combines CurveStyle3D flags, e.g. DrawCurve | DrawHull = 1 + 192 = 193; the
		 /// origins through tol arguments are strings.
		 /// </summary>
		 bool SetCylPlotViewProjAtt(string path, int grid, InterpolationMode mode, 
												   CurveStyle3D draw, FillStyle3D fill, 
												   string origins, string edges, 
												   string curve, string dev, string peak, string tol,
												   bool centered);
		bool SetCylPlotViewDrawAtt(string path, string baseCol, string bright, string dark, 
												   float lightLat, float lightLon);

		/// <summary>
		/// Plot and curve transforms are double arrays whose length the signature leaves open.
		/// </summary>
		bool AddCylPlot(string path, float x, float y, float diameter, float tolLow, float tolUp, double[] transform);
		bool AddCylPlotCurve(string path, float x, float y, string crv, double[] transform, IEnumerable points);
		bool SetCylPlotCurveAtt(string path, float x, float y, string crv, string crvPen, string devPen, string peakPen, float peakLen, bool closed);

		bool SetCylPlotSortOrder(string path, float x, float y, int order);
	}

}
