/*
 * Cyl alignment enums; the six CylHorAlign names order Pro, Axis and Exc differently, and
 * TopBottom aliases ProBas at 0.
 */
using Drareno.Serial;

namespace Drareno.Plotting3D.Cyl
{
	public enum CylHorAlign
	{
		ProAxisExc = 0,
		ProExcAxis,
		AxisProExc,
		AxisExcPro,
		ExcProAxis,
		ExcAxisPro
	}

	public enum CylVertAlign
	{
		ProBas = 0,
		TopBottom = ProBas,
		BasProj
	}
}
