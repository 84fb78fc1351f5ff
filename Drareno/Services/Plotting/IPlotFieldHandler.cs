/*
 * Declares operations on plot fields, each addressed by a string path and each returning a bool.
 * Linear and polar fields have separate define and add methods. The remaining methods set scales,
 * section marks and scale bars, and add or delete named lines, circles, texts and numbers at an x,
 * y position inside the field.
 */
namespace Drareno.Services.Plotting {
	public interface IPlotFieldHandler {
		bool DfnLinearPlotFld (string path);
		bool DfnPolarPlotFld (string path);
		bool AddLinearPlot (string path, float x, float y, float w, float h, int aln, bool scaleEven, bool clip);
		bool AddPolarPlot (string path, float x, float y, bool clip);
		/// <summary>
		/// SetFrameSecMark and SetFramePaperScale take no x, y pair, unlike SetSecMark and
		/// SetPaperScale, which otherwise take the same arguments.
		/// </summary>
		bool SetFrameSecMark (string path, int begin, int end);
		bool SetSecMark (string path, float x, float y, int begin, int end);
		bool SetFramePaperScale (string path, bool axis, float pscale, float mp, float mr);
		bool SetPaperScale (string path, float x, float y, bool axis, float pscale, float mp, float mr);
		bool SetScale (string path, float x, float y, bool axis, float m1, float m2, int mode);
		bool SetUnifyScale (string path, bool axis, bool unify, float pos);
		bool SetScaleBar (string path, float x, float y, bool axis, string pen, float atx, float aty, float msz);
		/// <summary>
		/// Each Add method here has a Del counterpart that receives only path, x, y and name, none
		/// of the drawing arguments.
		/// </summary>
		bool AddSLine (string path, float x, float y, string name, string pen, float x1, float y1, float x2, float y2);
		bool DelSLine (string path, float x, float y, string name);
		bool AddSCircle (string path, float x, float y, string name, string pen, float x0, float y0, float rad);
		bool DelSCircle (string path, float x, float y, string name);
		bool AddSText (string path, float x, float y, string name, string text, float x0, float y0, float w0, float h0, float phi0, string fnt, float fsz, string color, string style, int align);
		bool DelSText (string path, float x, float y, string name);
		bool AddSNumber (string path, float x, float y, string name, string text, float val, float x0, float y0, float w0, float h0, float phi0, string fnt, float fsz, string color, string tstyle, int align, int nstyle, int digits);
		bool DelSNumber (string path, float x, float y, string name);
	}
}
