/*
 * Holds pitch and runout tolerance settings, left unset here, and a plot magnification that starts
 * at 100.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	
	//¼ä¾à¡¢½ÚÔ²Ìø¶¯ÆÀ¼Û²ÎÊý
	[Serializable]
	public class PitchRunoutEvalParams
	{
		public PitchTolerance tolPitch;
		public RunoutTolerance tolRunout;

		private long plotMagnication = 100;
		public long PlotMagnication
		{
			get
			{
				return plotMagnication;
			}
			set
			{
				plotMagnication = value;
			}
		}
	}
}
