/*
 * Axis enums; Axis3D is not [Flags], but its 1, 2, 4 equal AxisSet3D X, Y, Z, so a cast maps one
 * to the other.
 */
using System;
using Drareno.Drawing;

namespace Drareno.Drawing3D
{
	 public enum Axis3D
	 {
		 XAxis = 0x01, YAxis = 0x02, ZAxis = 0x04
	 }

	[Flags]
	public enum AxisSet3D
	{
		None = 0x00,
		X    = 0x01,
		Y    = 0x02,
		Z    = 0x04,
		XY   = X | Y,
		YZ   = Y | Z,
		XZ   = X | Z,
		XYZ  = X | Y | Z
	}
	
}
