/*
 * Declares building a table at a path: define it, then size it by rows and cols or grow it one
 * line or column at a time. After that, set per-cell layout, borders, colours and properties, and
 * add text, number, image, marker or fill items. Every method returns a bool.
 */
using System.Collections;
using System.Collections.Generic;

namespace Drareno.Services.Plotting {
	public interface ITableHandler {
		bool DfnTable (string path);
		bool SetTblDim (string path, int rows, int cols);
		bool SetTblLayout (string path, Drareno.Drawing.TableAutoLayout mode);
		bool SetTblLinHeight (string path, int row, float val);
		bool SetTblColWidth (string path, int col, float val);
		bool AddLinToTbl (string path, float height);
		bool AddColToTbl (string path, float width);
		bool SetTblBorder (string path, string pen, int row, int col, int mode);
		bool SetTblAlign (string path, int row, int col, int align);
		bool SetTblOrient (string path, int row, int col, int orient);
		bool SetTblBackground (string path, int row, int col, string brush);
		/// <summary>
		/// The range argument is a non-generic IDictionary, so its key and value types are not
		/// fixed here.
		/// </summary>
		bool SetTblColors (string path, int row, int col, int mode, string min, string max, IDictionary range);
		/// <summary>
		/// SetTblCellSize takes int width and height, whereas SetTblLinHeight and SetTblColWidth
		/// take float values.
		/// </summary>
		bool SetTblCellSize (string path, int row, int col, int width, int height);
		bool SetTblTextProp (string path, int row, int col, string font, float fontSize, string color, string style);
		bool SetTblNumProp (string path, int row, int col, int style, int digits);
		bool SetTblImgProp (string path, int row, int col, int align, float scale);
		bool AddTblTextItem (string path, int row, int col, string text);
		bool AddTblNumItem (string path, int row, int col, string text, float val);
		bool AddTblImgItem (string path, int row, int col, string image);
		bool AddTblMrkItem (string path, int row, int col, string marker, bool filled, string pen, string brush);
		bool AddTblFillItem (string path, int row, int col, float width);
	}
}
