/*
 * Three flags, all true by default, choose whether topography, pitch and best-fit measurement run;
 * the second constructor sets all three at once.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	/// <summary>
	/// Summary description for MeasItems.
	/// </summary>
	public class MeasItems
	{
		public bool isTopographNeeded	= true;
		public bool isPitchNeeded		= true;
		public bool isBestFitNeeded		= true;

		public MeasItems() { }

		public MeasItems(bool isTopographNeeded, bool isPitchNeeded, bool isBestFitNeeded)
		{
			this.isTopographNeeded	= isTopographNeeded;
			this.isPitchNeeded		= isPitchNeeded;
			this.isBestFitNeeded	= isBestFitNeeded;
		}
	}
}
