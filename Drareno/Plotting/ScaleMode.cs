/*
 * Axis scale choice; Lin is 0 and so the default, Log is 1.
 */
using System.Drawing.Design;

using Drareno.Serial;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting.Design;

namespace Drareno.Plotting
{
	public enum ScaleMode
	{
		Lin,
		Log
	}

}
