/*
 * Page-level attribute calls; all but LogDebug take the page number first, and the settings cover
 * design mode, background, paper offset, title, watermark, shadow, grid, text style and Hpgl
 * adjustments.
 */
namespace Drareno.Services.Plotting
{
	public interface IContextAttributeHandler
	{
		/// <summary>
		/// Page Context, Level: 0
		/// </summary>
		bool 		ResetContextAttribs(int page);
		bool 		LogDebug(bool status);
		bool 		SetDesignMode(int page, bool mode);
		bool		EnableBackground(int page, bool mode);
		bool 		SetPaperOffset(int page, float x, float y);
		/// <summary>
		/// SetTitle takes int flags and a float margin before the same text, font, fsz, col, style
		/// and align arguments SetWatermark uses.
		/// </summary>
		bool		SetTitle(int page, int flags, float margin, 
					    string text, string font, float fsz, string col, string style, int align);
		bool 		SetWatermark(int page, string text, string font, float fsz, string col, string style, int align);
		bool		SetShadowBrush(int page, string brush);
		bool		SetPageGrid(int page, string pen, float minor, float major, bool metric);
		bool		SetTextStyleAttribs(int page, string hatchStyle, float relOffset, float penWidth);
		bool		IgnoreColorsHpgl(int page, bool mode);
		bool		AdjustFontHpgl(int page, string name, int relSize);
		bool		AdjustPaperScaleHpgl(int page, float scale);

	}
}
