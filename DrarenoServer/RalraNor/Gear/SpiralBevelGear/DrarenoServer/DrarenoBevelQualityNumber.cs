using System;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear.SpiralBevelGear.DrarenoServer
{
	/// <summary>
	/// Pitch and runout tolerances and quality numbers of spiral bevel gears after AGMA 2009,
	/// AGMA 390.03a and DIN 3965 (the rules are in BevelPitchTolerance).
	/// </summary>
	public class DrarenoBevelQualityNumber
	{
		public DrarenoBevelQualityNumber()
		{
		}

		/// <summary>
		/// Tolerance of one pitch item ("fp", "Fp", "fu", "Rp", "Fr") at a quality number, or the
		/// quality number of a measured value.
		/// </summary>
		/// <param name="qualityNumber">Quality number; set from initValue when that is above 0.</param>
		/// <param name="tolerance">Tolerance in the gear unit: mm, or inch when unit is "Y".</param>
		/// <param name="evaStandard">0 = AGMA 2009, 1 = AGMA 390.03a, 2 = DIN 3965.</param>
		/// <param name="gearType">Gear kind flag of the caller; all kinds share one table.</param>
		/// <param name="calculateType">"fp", "Fp", "fu", "Rp" or "Fr".</param>
		/// <param name="initValue">Measured value in the gear unit; 0 to ask for the tolerance of qualityNumber.</param>
		/// <param name="length">Tolerance diameter: mm, or inch for AGMA 390.03a.</param>
		/// <param name="normModule">Normal module in mm (AGMA 2009, DIN 3965).</param>
		/// <param name="diametralPitch">Diametral pitch in 1/inch (AGMA 390.03a).</param>
		/// <param name="unit">"Y" for English units, otherwise metric.</param>
		public void GearBVTolQua(ref int qualityNumber, ref double tolerance, int evaStandard, string gearType,
			string calculateType, double initValue, double length, double normModule, double diametralPitch, string unit)
		{
			EvaluationStandards standard;
			double diameter, module;
			switch (evaStandard)
			{
				case 1:
					standard = EvaluationStandards.AGMA_390_03A;
					diameter = 25.4*length;
					module = diametralPitch != 0.0 ? 25.4/diametralPitch : 0.0;
					break;
				case 2:
					standard = EvaluationStandards.DIN_3965;
					diameter = length;
					module = normModule;
					break;
				default:
					standard = EvaluationStandards.AGMA_2009;
					diameter = length;
					module = normModule;
					break;
			}
			// µm per gear unit.
			double microns = unit == "Y" ? 25400.0 : 1000.0;

			if (initValue > 0.0)
			{
				qualityNumber = BevelPitchTolerance.Quality(standard, calculateType, initValue*microns, diameter, module);
				if (qualityNumber < 0)
				{
					tolerance = 0.0;
					return;
				}
			}
			tolerance = BevelPitchTolerance.Tolerance(standard, calculateType, qualityNumber, diameter, module)/microns;
		}
	}
}
