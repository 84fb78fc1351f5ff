/*
 * Flags picking X, Y and Bad for scaling; all three together give 7.
 */
using System;
using System.Drawing.Design;

using Drareno.Serial;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting.Design;

namespace Drareno.Plotting
{
	[Flags]
	public enum UseForScaleMode
	{
		None = 0x00,
		X    = 0x01,
		Y    = 0x02,
		Bad  = 0x04
	}

}
