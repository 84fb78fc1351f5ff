/*
 * Flags choosing which parts of an Exc drawing appear, from ellipse to labels; All is 0x1F (31).
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Drareno.Plotting.Design;

using Drareno.Plotting;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Drawing.Design;

using Drareno.Serial;


namespace Drareno.Plotting3D.Cyl
{
	[Flags]
	public enum ExcDrawStyles
	{
		None      = 0x00,
		
		Ellipse   = 0x01,
		Axis      = 0x02,
		Vector    = 0x04,
		Dot       = 0x08,
		Labels    = 0x10,

		/// <summary>
		/// Each No* value is All with one bit cleared, e.g. NoDot = 0x1F &amp; ~0x08 = 0x17 (23).
		/// </summary>
		NoEllipse = Axis | Vector | Dot | Labels,
		NoAxis    = Ellipse | Vector | Dot | Labels,
		NoVector  = Ellipse | Axis | Dot | Labels,
		NoDot     = Ellipse | Axis | Vector | Labels,
		NoLabels  = Ellipse | Axis | Vector | Dot,
		
		All       = Ellipse | Axis | Vector | Dot | Labels
	}
}
