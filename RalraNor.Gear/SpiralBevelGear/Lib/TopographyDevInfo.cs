namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	/// <summary>
	/// Topography result record, in the layout units of the topography report. Tooth slots run
	/// over Topograph.TeethNumbers, with the average tooth in the last slot.
	/// </summary>
	[Serializable]
	public class TopographyDevInfo
	{
		/// <summary>
		/// Inner grid lines of both report grids, left grid first: [segment, x1 y1 x2 y2].
		/// </summary>
		public double[,] NomGrid;
		/// <summary>
		/// [tooth, line, column, base x, base y, tip x, tip y] of each deviation spike on the
		/// right-hand and left-hand report grid.
		/// </summary>
		public double[,,,] Spikes_R;
		public double[,,,] Spikes_L;
		/// <summary>
		/// [tooth, item, 0 value / 1 tolerance]. Items 0-8 belong to the left grid, 9-17 to the
		/// right grid: four corner deviations, then total, line at face, line at root, profile at
		/// toe and profile at heel.
		/// </summary>
		public double[,,] DevTol;
		/// <summary>
		/// Nominal convex reference point: X, Y, Z, I, J, K.
		/// </summary>
		public double[] NomPointCV;
	}
}
