/*
 * Serializable class with only a parameterless constructor and no data.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;
	
	[Serializable]
	public class CYGMeasItems
	{
		public CYGMeasItems()
		{
		}

	}
}
