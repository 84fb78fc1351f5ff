/*
 * Pairs a Topograph and a Pitch, both created at construction.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	
	//ÓóݲⵥÒ»¼¸¸Ç²ÄÁÏ×éÖ¯
	[Serializable]
	public class MeasFeature
	{
		public Topograph featTopograph = new Topograph();
		public Pitch featPitch = new Pitch();
	}
}
