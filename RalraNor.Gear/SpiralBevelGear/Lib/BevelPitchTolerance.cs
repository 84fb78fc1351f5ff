namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	/// <summary>
	/// Pitch and runout tolerances and quality grades of the three evaluation standards, shared
	/// by Analysis.CalcDev and DrarenoBevelQualityNumber. Lengths in mm, tolerances in µm.
	/// </summary>
	/// <remarks>
	/// A tolerance is a base value from the tolerance diameter d and the normal module m, times
	/// √2 for every grade step:
	/// <list type="bullet">
	/// <item>AGMA 2009 (grades B2 to B11, lower is finer): fp = 0.003d + 0.3m + 5,
	/// Fp = 0.025d + 0.3m + 19, times √2^(B-4).</item>
	/// <item>AGMA 390.03a (Q6 to Q15, higher is finer): the AGMA 2009 bases, times √2^(13-Q),
	/// so Q equals 17 - B.</item>
	/// <item>DIN 3965 (grades 1 to 12, lower is finer): fp = 0.3(m + 0.4√d) + 4,
	/// Fp = 0.3m + 1.25√d + 7, times √2^(Q-5).</item>
	/// </list>
	/// For every standard Fr = 0.8·Fp, fu = 1.25·fp and Rp = 1.6·fp. The grade of a deviation is
	/// the finest grade whose tolerance is not smaller than the deviation; -1 when even the
	/// coarsest grade is exceeded.
	/// </remarks>
	public class BevelPitchTolerance
	{
		private static void GradeRange(EvaluationStandards standard, out int finest, out int coarsest)
		{
			switch (standard)
			{
				case EvaluationStandards.AGMA_390_03A:	finest = 15; coarsest = 6; break;
				case EvaluationStandards.DIN_3965:		finest = 1; coarsest = 12; break;
				default:								finest = 2; coarsest = 11; break;
			}
		}

		// Grade steps coarser than the grade where the base value applies.
		private static double Steps(EvaluationStandards standard, double quality)
		{
			switch (standard)
			{
				case EvaluationStandards.AGMA_390_03A:	return 13.0 - quality;
				case EvaluationStandards.DIN_3965:		return quality - 5.0;
				default:								return quality - 4.0;
			}
		}

		/// <summary>
		/// Base value in µm of item "fp", "Fp", "fu", "Rp" or "Fr"; 0 for any other item.
		/// </summary>
		private static double Base(EvaluationStandards standard, string item, double diameter, double module)
		{
			double fp, Fp;
			if (standard == EvaluationStandards.DIN_3965)
			{
				fp = 0.3*(module + 0.4*Math.Sqrt(Math.Max(diameter, 0.0))) + 4.0;
				Fp = 0.3*module + 1.25*Math.Sqrt(Math.Max(diameter, 0.0)) + 7.0;
			}
			else
			{
				fp = 0.003*diameter + 0.3*module + 5.0;
				Fp = 0.025*diameter + 0.3*module + 19.0;
			}
			switch (item)
			{
				case "fp":	return fp;
				case "Fp":	return Fp;
				case "fu":	return 1.25*fp;
				case "Rp":	return 1.6*fp;
				case "Fr":	return 0.8*Fp;
				default:	return 0.0;
			}
		}

		/// <summary>
		/// Tolerance in µm of the item at the given grade.
		/// </summary>
		public static double Tolerance(EvaluationStandards standard, string item, int quality, double diameter, double module)
		{
			return Base(standard, item, diameter, module)*Math.Pow(Math.Sqrt(2.0), Steps(standard, quality));
		}

		/// <summary>
		/// Grade of a deviation given in µm, or -1 when it lies beyond the coarsest grade or the
		/// item has no tolerance.
		/// </summary>
		public static int Quality(EvaluationStandards standard, string item, double deviation, double diameter, double module)
		{
			int finest, coarsest;
			GradeRange(standard, out finest, out coarsest);
			double baseValue = Base(standard, item, diameter, module);
			if (baseValue <= 0.0)
				return -1;
			if (deviation <= 0.0)
				return finest;
			// Steps needed so that the tolerance reaches the deviation.
			double steps = 2.0*Math.Log(deviation/baseValue, 2.0);
			int quality;
			if (finest > coarsest)
			{
				// Higher is finer: the largest grade with 13 - Q >= steps.
				quality = (int)Math.Floor(13.0 - steps + 1e-9);
				if (quality > finest) quality = finest;
				if (quality < coarsest) return -1;
			}
			else
			{
				// Lower is finer: the smallest grade with Q - Q0 >= steps.
				quality = (int)Math.Ceiling((standard == EvaluationStandards.DIN_3965 ? 5.0 : 4.0) + steps - 1e-9);
				if (quality < finest) quality = finest;
				if (quality > coarsest) return -1;
			}
			return quality;
		}
	}
}
