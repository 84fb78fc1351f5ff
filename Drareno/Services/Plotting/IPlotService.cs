/*
 * Gathers the IService contract and twelve further interfaces into a single plotting service. It
 * adds window focus and bounds control, plus export, save, load, move and copy of pages by number
 * and of frames by path.
 */
namespace Drareno.Services.Plotting {
	public interface IPlotService : IService, IShapeHandler, IFrameHandler, ITableHandler,
	    IPlotFieldHandler, IAxisHandler, ICurvesHandler, IContainerHandler, IPrinterHandler,
	    IPageDepository, IPlot3DHandler, IContextAttributeHandler, IAliasHandler
	{
		/// <summary>
		/// RequestFocus and SetWindowBounds return nothing, while every other member declared in
		/// this interface returns a bool.
		/// </summary>
		void RequestFocus();
		void SetWindowBounds (int x, int y, int w, int h);
		bool ExportAllPages (string dir, int width, int height, string imFmt);
		bool ExportPage (int pageNr, string file, int width, int height);
		/// <summary>
		/// The shorter overloads omit the imFmt or options argument rather than taking a default
		/// value, so what they use instead is left to the implementer.
		/// </summary>
		bool ExportPage (int pageNr, string file, int width, int height, string imFmt);
		bool ExportFrame (string path, string file, int width, int height);
		bool ExportFrame (string path, string file, int width, int height, string imFmt);
		bool SaveAllPages (string dir, string options);
		bool SavePage (int pageNr, string file);
		bool SavePage (int pageNr, string file, string options);
		bool SaveFrame (string path, string file, string options);
		bool LoadPage (int pageNr, string file);
		bool LoadFrame (string path, string file);
		bool MovePage (int oldPageNr, int newPageNr);
		bool MoveFrame (string oldPath, string newPath);
		bool CopyPage (int oldPageNr, int newPageNr);
		bool CopyPage (int oldPageNr, int newPageNr, string options);
		bool CopyFrame (string oldPath, string newPath);
		bool CopyFrame (string oldPath, string newPath, string options);
	}
}
