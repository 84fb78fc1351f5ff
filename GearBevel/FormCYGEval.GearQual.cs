/*
 * Forwards a gear quality or tolerance query to GearMath.GearTols, which can update QNum and
 * TolVal for the caller through ref.
 */
#region Namespaces

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using RalraNor.Gear.SpiralBevelGear.Lib;

#endregion

namespace RalraNor.Gear
{
	public partial class FormCYGEval : System.Windows.Forms.Form
	{

	    public void GearQual(int QualType, string QorT, string DevPar, ref int QNum, ref double TolVal, double Deviation, double Module, double Beta, double Diam, double Width, double ZNBR, int Units)
	    {
	        // The last three arguments are always zero, so callers cannot set them.
	        GearMath.GearTols(QualType, QorT, DevPar, ref QNum, ref TolVal, Deviation, Module, Beta, Diam, Width, ZNBR, Units, 0, 0.0, 0.0);
	    }
	}
}
