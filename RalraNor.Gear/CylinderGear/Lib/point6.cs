namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	/// <summary>
	/// One scan point: position X, Y, Z and surface normal I, J, K, in that order.
	/// </summary>
	[Serializable]
	public class point6
	{
		public double[] xyzijk = new double[6];
	}
}
