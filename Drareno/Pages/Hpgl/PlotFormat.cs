/*
 * Maps a width and height to a named paper format, ignoring orientation: the shorter side is
 * compared with each entry's min and the longer with its max, both within DELTA. Entries are tried
 * in table order and the first match wins; if none matches, the result is Userdef. Parser.Scale
 * calls it with the extent of the scale bounds.
 */
using System;
namespace Drareno.Pages.Hpgl {
	class PlotFormat
	{
		private float min;
		private float max;

		/// <summary>
		/// Lookup(508, 721) and Lookup(721, 508) both return A1, since 721 is 1 from 720 and 508 is
		/// 1.12 from 509.12.
		/// </summary>
		public static Drawing.PaperFormat Lookup(float w, float h)
		{
			float width = System.Math.Min(w, h);
			float height = System.Math.Max(w, h);
			foreach (PlotFormat pf in FORMATS)
			{
				if (System.Math.Abs(height - pf.max) <= PlotFormat.DELTA
					&& System.Math.Abs(width  - pf.min) <= PlotFormat.DELTA)
				{
					return pf.format;
				} 
			}
			return Drawing.PaperFormat.Userdef;
		}

		private Drawing.PaperFormat format;

		/// <summary>
		/// The longer side comes first, matching the table rows.
		/// </summary>
		private PlotFormat(float max, float min, Drawing.PaperFormat format)
		{
			this.min = min;
			this.max = max;
			this.format = format;
		}

		private static readonly float DELTA = 2.0f;

		/// <summary>
		/// Several rows share a format, with A3 twice and A4 three times, so different extents give
		/// the same result. Where ranges overlap, the earlier row wins.
		/// </summary>
		private static readonly PlotFormat[] FORMATS = {

			new PlotFormat(1018.23f,720, Drawing.PaperFormat.A0),
			new PlotFormat(958.29f, 720, Drawing.PaperFormat.E),
			new PlotFormat(720, 509.12f, Drawing.PaperFormat.A1),
			new PlotFormat(720, 479.15f, Drawing.PaperFormat.D),
			new PlotFormat(509.12f,360 , Drawing.PaperFormat.A2),
			new PlotFormat(479.15f, 370.29f, Drawing.PaperFormat.C),
			new PlotFormat(392,277.18f, Drawing.PaperFormat.A3),
			new PlotFormat(370.29f,239.15f, Drawing.PaperFormat.B),
			new PlotFormat(360, 254.56f, Drawing.PaperFormat.A3),
			new PlotFormat(285, 197, Drawing.PaperFormat.A4),
			new PlotFormat(278.6f, 197, Drawing.PaperFormat.A4),
			new PlotFormat(254.56f,180 ,Drawing.PaperFormat.A4),
			new PlotFormat(239.15f, 185.06f, Drawing.PaperFormat.A)
		};
	}
}
