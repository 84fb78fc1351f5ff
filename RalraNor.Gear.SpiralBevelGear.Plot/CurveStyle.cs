namespace RalraNor.Gear.SpiralBevelGear.Plot
{
    /// <summary>
    /// These values are bit flags meant to be combined with |, though the enum has no Flags
    /// attribute, so ToString shows a combination as a bare number.
    /// </summary>
    public enum CurveStyle
    {
        /// <summary>
        /// 0x00
        /// Only draw and fill the outer edge of background rectangle
        /// </summary>
        Empty = 0x00, 
        /// <summary>
        /// 0x01
        /// Draw curve
        /// </summary>
        DrawCurve = 0x01, 
        /// <summary>
        /// The spellings of FormCYGEval. BevelPlotServer sends every style other than BarChart
        /// with the same attributes, so these draw as DrawCurve.
        /// </summary>
        SIMPLE = DrawCurve, CS_SOLID_LINES = DrawCurve, DASHDOT = DrawCurve,
        /// <summary>
        /// 0x02
        /// Draw developed curve
        /// </summary>
        DrawDevCurve = 0x02,
        /// <summary>
        /// 4
        /// Draw peaks (double family)
        /// </summary>
        DrawPeaks = 4,
        /// <summary>
        /// 0x08
        /// Fill contact regions that have been shifted negatively
        /// </summary>
        FillNegative = 0x08,
        /// <summary>
        /// 0x10
        /// Fill contact regions that have been shifted postively
        /// </summary>
        FillPositive= 0x10,
        /// <summary>
        /// 0x18
        /// Fill positive region partially transparent and the negative region
        /// with solid fill
        /// </summary>
        FillDev = 0x18,
        /// <summary>
        /// 0x1F
        /// Draw and fill all regions and lines.
        /// </summary>
        Any = 0x1F,
        /// <summary>
        /// 0x100
        /// Draw curve as a bargraph type with each vertex being centered in
        /// each bar instead of being connected with lines.
        /// </summary>
        BarChart = 0x100, 
        /// <summary>
        /// 0x200
        /// Draw curve as stepped chart with thicker lines at the vertex
        /// </summary>
        StepCurve = 0x200, 
        /// <summary>
        /// 0x400
        /// Limited option applies to drawing right angle curve on non-square 
        /// plot Draw curve with horizontal lines extending from all peaks and 
        /// valleys to the vertical axis which should be at 0 on the horizonal 
        /// scale.
        /// </summary>
        DrawOpenChart = 0x400, 
        /// <summary>
        /// 0x800
        /// Limited option applies to drawing right angle curve on non-square 
        /// plot. Draw curve with vertical lines extending from all peaks and 
        /// valleys to the horizontal axis which should be at 0 on the vertical
        /// scale.
        /// </summary>
        DrawVertChart = 0x800, 
        /// <summary>
        /// 0x1000
        /// Limited option appllies to drawing the right angle curve on non-
        /// square plots. Draw curve with a solid fill all the way from the 
        /// curve the zero point on its axis.
        /// </summary>
        FillChart = 0x1000
    }
}
