/*
 * Converts between gear quality grades and tolerance values, and supplies small vector and
 * rotation helpers for three-component data. Normalize and Cross change the caller's array in
 * place, and RotatePoint turns a measured point and its direction about Z. GearTols reads the
 * requested item and chooses one of three rule sets by QualType: power-law formulas (0), fixed
 * band tables (1), or base formulas on band geometric means scaled by √2 per grade (2 and 3).
 * Formula results pass through GearRound, whose rounding step grows with the size of the value.
 * Before a "T" request the caller must set TolVal to 0.01 or less, or use "S" instead.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	/// <summary>
	/// Vector helpers and angle factors shared by the gear screens (the same rules FormMeasure,
	/// Vector and AlignWizard used inline). Partial, so that the tolerance helpers of the
	/// cylindrical model can join it in the same namespace.
	/// </summary>
	public partial class GearMath
	{
		/// <summary>
		/// Degrees-to-radians factor, π/180. RotatePoint multiplies its angle by it, and GearTols
		/// multiplies Beta by it before taking the cosine.
		/// </summary>
		public static double DEG2RAD = 0.017453292519943295;
		/// <summary>
		/// Radians-to-degrees factor, 180/π, the inverse of DEG2RAD.
		/// </summary>
		public static double RAD2DEG = 57.29577951308232;

		/// <summary>
		/// Scales the first three components to unit length. A zero vector is left as it is.
		/// </summary>
		public static void Normalize(ref double[] vec)
		{
			// Only the first three entries count toward the length. A longer array keeps its later
			// entries unchanged, and an array shorter than three throws IndexOutOfRangeException.
			double leng = Math.Sqrt(vec[0]*vec[0] + vec[1]*vec[1] + vec[2]*vec[2]);
			// Exact zero test. Dividing a zero vector would give NaN in all three entries, so it
			// is returned unchanged; any nonzero length, however small, is divided through.
			if (leng == 0.0)
				return;
			// The entries are overwritten in place, so every reference to this array sees the unit
			// vector, not just the ref variable.
			vec[0] = vec[0]/leng;
			vec[1] = vec[1]/leng;
			vec[2] = vec[2]/leng;
		}

		/// <summary>
		/// Replaces vec1 with the cross product vec1 x vec2. The result is not normalized.
		/// </summary>
		public static void Cross(ref double[] vec1, double[] vec2)
		{
			// All three components go into locals before any write, because vec1 is both input and
			// output. Writing vec1[0] first would feed the new value into j and k. Example:
			// (1,0,0) x (0,1,0) gives i = 0·0 − 0·1 = 0, j = 0·0 − 1·0 = 0, k = 1·1 − 0·0 = 1,
			// that is +Z.
			double i = vec1[1]*vec2[2] - vec1[2]*vec2[1];
			double j = vec1[2]*vec2[0] - vec1[0]*vec2[2];
			double k = vec1[0]*vec2[1] - vec1[1]*vec2[0];
			// vec2 is only read. If the same array is passed as both arguments, the locals still
			// hold the old values, and the result is the zero vector.
			vec1[0] = i;
			vec1[1] = j;
			vec1[2] = k;
		}

		/// <summary>
		/// Returns a copy of the point turned about the Z axis by angle degrees (counter-clockwise
		/// seen from +Z). Position and direction are both turned; the other fields are copied.
		/// </summary>
		public static DrarenoBevelPoint RotatePoint(DrarenoBevelPoint point, double angle)
		{
			// Angle is in degrees. The matrix below is the standard turn x' = x·cos − y·sin, y' =
			// x·sin + y·cos, so a positive angle turns counter-clockwise seen from +Z.
			double rad = angle*DEG2RAD;
			// Cosine and sine are computed once and shared by the position and the direction, so
			// both turn by exactly the same amount.
			double c = Math.Cos(rad);
			double s = Math.Sin(rad);
			// Position (X,Y) and direction (I,J) go through the same matrix, so the direction
			// stays attached to the turned surface point; Z and K are unchanged by a turn about Z.
			// Example: angle 90 gives c ≈ 0 and s = 1, so (X,Y) = (1,0) becomes about (0,1) and
			// (I,J) = (0,1) becomes about (−1,0). Row, Col, Type, Orientation and ToothNo pass
			// through unchanged.
			DrarenoBevelPoint rotated = new DrarenoBevelPoint(
				point.X*c - point.Y*s, point.X*s + point.Y*c, point.Z,
				point.I*c - point.J*s, point.I*s + point.J*c, point.K,
				point.Row, point.Col, point.Type, point.Orientation, point.ToothNo);
			// TipDiam and Tip are not among the constructor arguments above, so they are copied
			// here. Without these two lines the rotated copy would lose the tip data of the source
			// point.
			rotated.TipDiam = point.TipDiam;
			rotated.Tip = point.Tip;
			return rotated;
		}

	    /// <summary>
	    /// Finds the tolerance for a grade, or the grade for a deviation, for one parameter.
	    /// QualType 0 uses power-law formulas rounded in the "AGMA" mode. QualType 1 uses the band
	    /// tables below. QualType 2 and 3 use base formulas rounded in the "ISO" mode. Any other
	    /// QualType returns with nothing changed. QorT "T" fills TolVal from QNum, "Q" fills QNum
	    /// from Deviation, and "S" acts as "T" without the entry guards. QNum -1 means no range
	    /// matched and -2 means the parameter is not handled. The grade runs opposite ways: in
	    /// QualType 0 a higher QNum gives a smaller tolerance, in 1 to 3 a larger one.
	    /// Option, Param1 and Param2 are passed as 0, 0.0 and 0.0 by every caller, and the rule does
	    /// not read them.
	    /// </summary>
	    public static void GearTols(int QualType, string QorT, string DevPar, ref int QNum, ref double TolVal, double Deviation, double Module, double Beta, double Diam, double Width, double ZNBR, int Units, int Option, double Param1, double Param2)
	    {
	        // Small tolerance, used once, in the module band test. A Module that equals 1 within
	        // rounding still lands in the first band.
	        const double p = 0.0000000001;
	        // Deviation magnitude that the Q searches compare against. It stays 0 on paths that
	        // never set it, such as QualType 1 in T mode.
	        double x = 0;
	        double y, c, cx, dy, dn;
	        // Grade-5 base value for QualType 2 and 3. The tolerance at grade Q is
	        // tolBase·2^((Q−5)/2), so at grade 5 it equals tolBase.
	        double tolBase = 0;
	        // Geometric means of the band that holds Width, Diam or Module. The QualType 2 and 3
	        // formulas use them instead of the raw inputs, so every value in one band gets the
	        // same tolerance.
	        double widthMean = 0;
	        double diamMean = 0;
	        double moduleMean = 0;
	        // Tolerance before rounding. GearRound turns it into the TolVal that is returned or
	        // compared.
	        double tolRaw;
	        // QArray[module band − 1, diameter band − 1, item row, grade − 1]: 8 by 11 tables of 4
	        // item rows and 12 grades. It is filled from the m*d* arrays below, and only in
	        // QualType 1.
	        double[,,,] QArray = new double[8, 11, 4, 12];
	        // [module band − 1, row for ffA/fHA/FA, grade − 1], filled from profileM1 to
	        // profileM8.
	        double[,,] BVArray_fma_fHA_FA = new double[8, 3, 12]; // Bevel
	        // [width band − 1, row for FB/fHB/ffB, grade − 1], filled from helixW1 to helixW5.
	        double[,,] BVArray_FB_fHB_ffB = new double[5, 3, 12]; // Bevel
	        // Picks the GearRound branch: "MM" or "IN" with the "AGMA" mode in QualType 0, and
	        // "MM" or "FR" with the "ISO" mode in QualType 2 and 3.
	        string roundUnit;
	        // QualType 1 item family: 1 for fp/fu/Fp/Fr, 2 for ffA/fHA/FA, 3 for FB/fHB/ffB, and 0
	        // when DevPar matches none of them.
	        int outerindex = 0;
	        // Item index, with a different meaning in each QualType. In 0, 2 and 3 the value 0
	        // means an unknown item. In QualType 1 it is the table row, and 0 is the first row.
	        int parIndex = 0;
	        // Unit flag, set from Units just below: "Y" when Units is 0, "N" otherwise.
	        string in_;
	        // Module band limits for QualType 1, searched with Module. Band jj covers
	        // (DiameterAr[jj−1], DiameterAr[jj]], which gives 8 bands from above 1 up to 70.
	        double[] DiameterAr = {1.0, 2, 3.55, 6, 10, 16, 25, 40, 70};
	        // Diameter band limits for the fp/fu/Fp/Fr tables. Band jj covers (DiamBand[jj−1],
	        // DiamBand[jj]], which gives 11 bands up to 10000; a Diam above 10000 or at most 0
	        // matches none.
	        double[] DiamBand = {0, 10, 50, 125, 280, 560, 1000, 1600, 2500, 4000, 6300, 10000};
	        // Width limits for the FB/fHB/ffB tables. Widths up to 100 are banded by the loop
	        // below, and larger widths are handled apart.
	        double[] BandBevelWidth = {0, 20, 40, 100, 160};
	        // Tables are named m{module band}d{diameter band}. Each has 4 rows, for fp, fu, Fp and
	        // Fr in that order, and 12 columns, grade 1 first, with values rising from column to
	        // column.
	        double[,] m1d1 = {{1, 1.5, 2.5, 3, 4.5, 6, 9, 12, 18, 28, 45, 71}, {1.5, 2, 3, 4, 5.5, 8, 11, 16, 22, 36, 56, 90}, {2.5, 4, 5, 7, 10, 14, 20, 25, 36, 56, 90, 160}, {2, 3, 3.5, 5.5, 8, 11, 16, 22, 32, 45, 63, 80}};
	        double[,] m1d2 = {{1, 1.5, 2.5, 3.5, 5, 7, 9, 14, 18, 28, 50, 80}, {1.5, 2, 3, 4.5, 6, 9, 11, 18, 22, 36, 63, 100}, {3.5, 5, 7, 10, 14, 18, 28, 36, 50, 80, 140, 220}, {2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 56, 80, 110}};
	        double[,] m1d3 = {{1.5, 2, 2.5, 4, 5, 7, 10, 14, 20, 32, 50, 80}, {2, 2.5, 3, 5, 6, 9, 12, 18, 25, 40, 63, 100}, {4.5, 6, 9, 14, 18, 25, 32, 50, 63, 110, 180, 280}, {3, 4, 6, 8, 12, 16, 22, 32, 45, 63, 90, 125}};
	        double[,] m1d4 = {{1.5, 2, 3, 4, 5.5, 8, 11, 16, 22, 36, 56, 90}, {2, 2.5, 3.5, 5, 7, 10, 14, 20, 25, 45, 71, 110}, {5, 8, 11, 16, 20, 28, 40, 56, 80, 125, 200, 320}, {3.5, 5, 7, 9, 14, 18, 28, 36, 56, 71, 110, 160}};
	        double[,] m1d5 = {{1.5, 2, 3, 4.5, 6, 8, 12, 16, 22, 36, 56, 100}, {2, 2.5, 3.5, 5.5, 8, 10, 16, 20, 25, 45, 71, 125}, {6, 9, 12, 18, 25, 32, 45, 63, 90, 140, 220, 360}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180}};
	        double[,] m1d6 = {{2, 2.5, 3.5, 5, 7, 9, 14, 18, 25, 40, 63, 100}, {2.5, 3, 4, 6, 9, 11, 16, 22, 32, 50, 80, 125}, {7, 10, 14, 20, 28, 36, 50, 71, 100, 160, 250, 400}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200}};
	        double[,] m1d7 = {{2, 2.5, 4, 5, 8, 10, 14, 20, 28, 45, 71, 110}, {2.5, 3, 4.5, 6, 10, 12, 18, 25, 36, 56, 90, 140}, {8, 11, 16, 20, 32, 40, 56, 80, 110, 180, 280, 450}, {5, 7, 10, 14, 18, 28, 36, 56, 80, 110, 160, 220}};
	        double[,] m1d8 = {{2, 3, 4, 6, 8, 11, 16, 22, 32, 50, 80, 125}, {2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 200, 320, 500}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220}};
	        double[,] m1d9 = {{2.5, 3.5, 4.5, 6, 9, 12, 18, 25, 36, 56, 90, 140}, {3, 4, 5, 8, 11, 16, 22, 32, 45, 71, 100, 180}, {9, 14, 18, 25, 36, 50, 71, 100, 140, 220, 360, 560}, {5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250}};
	        double[,] m1d10 = {{2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {3, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 250, 400, 630}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m1d11 = {{2.8, 4, 6, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {3.5, 5, 7, 10, 14, 20, 28, 40, 56, 90, 140, 220}, {11, 16, 22, 28, 40, 63, 80, 125, 180, 280, 450, 710}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        // Created with new and never filled, so every entry is 0. For this band pair a T
	        // request returns TolVal 0, and a Q request finds a grade only for a zero deviation.
	        // The same holds for m3d1, m4d1, m5d1, m5d2, m6d1 to m6d3, m7d1 to m7d3 and m8d1 to
	        // m8d3.
	        double[,] m2d1 = new double[4, 12];
	        double[,] m2d2 = {{1, 2, 2.5, 3.5, 5, 7, 10, 14, 20, 32, 50, 80}, {1.5, 2.5, 3, 4.5, 6, 9, 12, 18, 25, 40, 63, 100}, {4, 6, 8, 11, 16, 20, 28, 40, 56, 90, 140, 250}, {3, 4, 5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125}};
	        double[,] m2d3 = {{1.5, 2, 2.5, 3.5, 5, 7, 10, 14, 20, 32, 50, 80}, {2, 2.5, 3, 4.5, 6, 9, 12, 18, 25, 40, 63, 100}, {5, 7, 10, 14, 20, 28, 36, 50, 71, 125, 180, 320}, {3.5, 5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160}};
	        double[,] m2d4 = {{1.5, 2, 3, 4, 6, 8, 11, 16, 22, 36, 56, 90}, {2, 2.5, 3.5, 5, 8, 10, 14, 20, 28, 45, 71, 110}, {6, 8, 12, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180}};
	        double[,] m2d5 = {{1.5, 2, 3, 4, 6, 8, 12, 16, 22, 36, 56, 90}, {2, 2.5, 3.5, 5, 8, 10, 16, 20, 28, 45, 71, 110}, {7, 10, 14, 18, 25, 36, 50, 71, 100, 160, 250, 400}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 180}};
	        double[,] m2d6 = {{1.5, 2.5, 3.5, 4.5, 6, 9, 12, 18, 25, 40, 63, 100}, {2, 3, 4.5, 5.5, 8, 11, 16, 22, 32, 50, 80, 125}, {8, 11, 16, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220}};
	        double[,] m2d7 = {{2, 3, 4, 5, 7, 11, 14, 22, 28, 45, 71, 125}, {2.5, 3.5, 5, 7, 9, 12, 18, 25, 36, 56, 90, 160}, {9, 12, 18, 22, 32, 45, 63, 90, 125, 200, 320, 500}, {5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250}};
	        double[,] m2d8 = {{2, 3, 4.5, 6, 8, 12, 16, 25, 32, 50, 80, 140}, {2.5, 3.5, 5.5, 8, 10, 14, 20, 28, 40, 63, 100, 180}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 220, 360, 560}, {6, 8, 12, 16, 25, 32, 50, 71, 100, 140, 200, 280}};
	        double[,] m2d9 = {{2.5, 3.5, 5, 7, 9, 14, 18, 25, 36, 56, 90, 140}, {3, 4, 6, 9, 11, 16, 22, 32, 45, 71, 110, 180}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 250, 400, 630}, {7, 9, 14, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m2d10 = {{2.5, 3.5, 5, 7, 10, 14, 20, 25, 40, 63, 100, 160}, {3, 4.5, 7, 9, 14, 18, 25, 36, 50, 80, 125, 200}, {11, 16, 22, 32, 40, 63, 80, 125, 160, 250, 400, 630}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m2d11 = {{2.8, 4, 6, 8, 12, 16, 28, 32, 45, 71, 110, 180}, {3.5, 5.5, 8, 11, 16, 22, 28, 40, 63, 100, 160, 250}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 280, 450, 710}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        // Zero table, with the same results as m2d1.
	        double[,] m3d1 = new double[4, 12];
	        double[,] m3d2 = {{1.5, 2, 3, 4, 6, 8, 11, 16, 22, 36, 56, 90}, {2, 2.5, 4, 5, 8, 10, 14, 20, 28, 45, 71, 110}, {1, 6, 8, 12, 16, 22, 32, 45, 63, 100, 160, 250}, {3, 4.5, 7, 9, 14, 18, 25, 36, 50, 71, 100, 140}};
	        double[,] m3d3 = {{1.5, 2, 3, 4, 6, 9, 12, 16, 25, 40, 63, 100}, {2, 2.5, 4, 5, 8, 11, 16, 20, 32, 50, 80, 125}, {5, 8, 10, 16, 20, 28, 40, 56, 80, 125, 200, 320}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180}};
	        double[,] m3d4 = {{1.5, 2.5, 3.5, 4.5, 7, 9, 12, 18, 25, 40, 63, 100}, {2, 3, 4, 5.5, 9, 11, 16, 22, 32, 50, 80, 125}, {6, 9, 12, 18, 25, 36, 45, 71, 90, 140, 250, 360}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200}};
	        double[,] m3d5 = {{2, 2.5, 3.5, 5, 7, 10, 14, 20, 28, 45, 71, 110}, {2.5, 3, 4.5, 6, 9, 12, 18, 25, 36, 56, 90, 140}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220}};
	        double[,] m3d6 = {{2, 3, 4, 5.5, 8, 11, 16, 20, 28, 45, 75, 125}, {2.5, 4, 5, 7, 10, 14, 20, 25, 36, 56, 90, 160}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 200, 320, 500}, {5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250}};
	        double[,] m3d7 = {{2, 3, 4, 6, 8, 12, 16, 22, 32, 50, 80, 125}, {2.5, 4, 5, 8, 10, 16, 20, 28, 40, 63, 100, 160}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 220, 360, 560}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m3d8 = {{2.5, 3, 4.5, 6, 9, 12, 18, 25, 36, 56, 90, 140}, {3, 4, 5.5, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {10, 14, 20, 28, 36, 56, 71, 110, 140, 250, 360, 630}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m3d9 = {{2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {3, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {11, 16, 22, 32, 40, 63, 80, 125, 160, 250, 400, 630}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m3d10 = {{3, 4, 5.5, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {3.5, 5, 7, 10, 14, 20, 28, 40, 56, 90, 140, 220}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 280, 450, 710}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        double[,] m3d11 = {{3.5, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {12, 18, 25, 36, 50, 71, 100, 140, 200, 320, 500, 800}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m4d1 = new double[4, 12];
	        double[,] m4d2 = {{2, 2.5, 3.5, 5, 7, 10, 12, 18, 25, 40, 63, 110}, {2.5, 3, 4.5, 6, 9, 12, 16, 22, 32, 50, 80, 140}, {4.5, 6, 9, 14, 18, 25, 32, 45, 71, 110, 180, 280}, {3.5, 5.5, 8, 11, 16, 22, 32, 40, 63, 80, 125, 160}};
	        double[,] m4d3 = {{2, 2.5, 3.5, 5, 7, 10, 14, 20, 28, 45, 71, 110}, {2.5, 3, 4.5, 6, 9, 12, 18, 25, 36, 56, 90, 140}, {6, 8, 11, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200}};
	        double[,] m4d4 = {{2, 2.5, 4, 5.5, 8, 11, 14, 20, 28, 45, 71, 125}, {2.5, 3, 5, 7, 10, 14, 18, 25, 36, 56, 90, 160}, {7, 10, 14, 20, 25, 36, 56, 71, 100, 160, 250, 400}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220}};
	        double[,] m4d5 = {{2, 3, 4, 6, 8, 11, 16, 22, 32, 50, 80, 125}, {2.5, 3.5, 5, 8, 10, 14, 20, 28, 40, 63, 100, 160}, {8, 11, 16, 22, 28, 40, 63, 80, 110, 180, 280, 450}, {5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250}};
	        double[,] m4d6 = {{2.5, 3, 4.5, 6, 9, 11, 16, 25, 32, 56, 90, 140}, {3, 3.5, 5.5, 8, 11, 14, 20, 28, 40, 71, 110, 180}, {9, 12, 18, 25, 32, 45, 71, 90, 125, 200, 320, 500}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m4d7 = {{2.5, 3.5, 5, 7, 9, 12, 18, 25, 36, 56, 90, 140}, {3, 4.5, 6, 9, 11, 16, 22, 32, 45, 71, 110, 180}, {10, 14, 18, 28, 36, 50, 71, 100, 140, 220, 360, 560}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m4d8 = {{2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {3, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {11, 15, 22, 28, 40, 56, 80, 110, 160, 250, 400, 630}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 160, 250, 320}};
	        double[,] m4d9 = {{3, 4, 5.5, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {3.5, 5, 7, 10, 14, 20, 28, 36, 50, 80, 140, 220}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 280, 450, 710}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        double[,] m4d10 = {{3, 4.5, 6, 9, 12, 18, 25, 32, 50, 80, 125, 200}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {12, 18, 25, 36, 50, 71, 100, 140, 200, 320, 500, 800}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m4d11 = {{3.5, 5, 7, 10, 14, 20, 28, 36, 56, 90, 140, 220}, {4.5, 6, 9, 12, 18, 25, 32, 50, 71, 110, 180, 280}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 360, 560, 900}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        // Zero table; m5d2 below is zero as well.
	        double[,] m5d1 = new double[4, 12];
	        double[,] m5d2 = new double[4, 12];
	        double[,] m5d3 = {{2.5, 3, 4.5, 6, 9, 12, 18, 25, 32, 56, 90, 140}, {3, 4, 5.5, 8, 11, 16, 22, 32, 40, 63, 110, 140}, {6, 9, 12, 18, 25, 32, 45, 63, 90, 140, 220, 360}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220}};
	        double[,] m5d4 = {{2.5, 3.5, 4.5, 6, 9, 12, 18, 25, 36, 56, 90, 140}, {3, 4.5, 5.5, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {5.5, 8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250}};
	        double[,] m5d5 = {{2.5, 3.5, 5, 7, 10, 14, 20, 28, 36, 56, 90, 160}, {3, 4.5, 6, 9, 12, 18, 25, 36, 45, 71, 110, 200}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 200, 320, 500}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m5d6 = {{2.5, 4, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {3, 5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {10, 14, 18, 25, 36, 50, 71, 100, 140, 220, 360, 560}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m5d7 = {{3, 4, 5.5, 8, 11, 16, 22, 32, 40, 63, 110, 180}, {4, 5, 7, 10, 14, 20, 28, 36, 50, 80, 140, 220}, {11, 16, 20, 28, 40, 56, 80, 110, 160, 250, 400, 630}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        double[,] m5d8 = {{3, 4, 6, 8, 12, 16, 22, 32, 45, 71, 110, 180}, {4, 5, 7, 10, 16, 20, 28, 40, 56, 90, 140, 220}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 280, 450, 710}, {8, 12, 16, 25, 32, 45, 71, 90, 140, 180, 280, 360}};
	        double[,] m5d9 = {{3.5, 4.5, 7, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {4.5, 5.5, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {14, 18, 25, 36, 50, 71, 100, 140, 180, 320, 500, 800}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m5d10 = {{3.5, 5, 7, 10, 14, 20, 28, 40, 56, 90, 140, 220}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 110, 180, 280}, {14, 18, 28, 36, 56, 71, 110, 140, 220, 360, 560, 900}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        double[,] m5d11 = {{4, 5.5, 8, 11, 16, 22, 28, 40, 63, 100, 160, 250}, {5, 7, 10, 14, 20, 28, 36, 56, 80, 125, 200, 320}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 360, 560, 900}, {11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 500}};
	        // Zero tables from here to m6d3, and likewise for m7d1 to m7d3 and m8d1 to m8d3.
	        double[,] m6d1 = new double[4, 12];
	        double[,] m6d2 = new double[4, 12];
	        double[,] m6d3 = new double[4, 12];
	        double[,] m6d4 = {{3, 4, 6, 8, 11, 16, 22, 32, 45, 71, 110, 180}, {4, 5, 8, 10, 14, 20, 28, 40, 56, 90, 140, 220}, {8, 11, 16, 22, 32, 40, 56, 80, 110, 180, 280, 450}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280}};
	        double[,] m6d5 = {{3, 4.5, 6, 8, 12, 16, 22, 32, 45, 71, 110, 180}, {4, 5.5, 8, 10, 16, 20, 28, 40, 56, 90, 140, 220}, {9, 14, 18, 25, 36, 45, 71, 90, 125, 200, 320, 560}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m6d6 = {{3, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {4, 5.5, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {10, 14, 20, 28, 40, 56, 80, 110, 140, 220, 360, 630}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        double[,] m6d7 = {{3.5, 5, 7, 9, 14, 18, 25, 36, 50, 80, 125, 200}, {4.5, 6, 9, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {11, 16, 22, 32, 45, 56, 90, 110, 160, 250, 400, 710}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m6d8 = {{3.5, 5, 7, 10, 14, 20, 28, 40, 56, 80, 140, 220}, {4.5, 6, 9, 12, 18, 25, 36, 50, 71, 110, 180, 280}, {12, 18, 25, 36, 50, 63, 90, 125, 180, 280, 450, 750}, {9, 14, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m6d9 = {{4, 4.5, 8, 11, 14, 20, 28, 40, 56, 90, 140, 220}, {5, 7, 10, 14, 18, 25, 36, 50, 71, 110, 180, 280}, {14, 20, 28, 40, 56, 71, 100, 140, 200, 320, 500, 800}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        double[,] m6d10 = {{4, 5.5, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 125, 200, 320}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 360, 560, 900}, {11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 500}};
	        double[,] m6d11 = {{4.5, 6, 9, 12, 18, 25, 32, 50, 63, 110, 180, 280}, {5.5, 8, 11, 16, 22, 32, 40, 56, 80, 125, 220, 360}, {16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 630, 1000}, {12, 16, 25, 32, 50, 71, 100, 140, 200, 280, 360, 560}};
	        double[,] m7d1 = new double[4, 12];
	        double[,] m7d2 = new double[4, 12];
	        double[,] m7d3 = new double[4, 12];
	        double[,] m7d4 = {{4, 5.5, 8, 11, 15, 22, 28, 40, 56, 90, 140, 250}, {5, 7, 10, 14, 20, 28, 36, 50, 71, 110, 180, 320}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 200, 320, 500}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320}};
	        double[,] m7d5 = {{4, 6, 8, 11, 16, 22, 32, 45, 63, 100, 160, 250}, {5, 8, 10, 14, 20, 28, 40, 56, 80, 125, 200, 320}, {10, 14, 18, 28, 36, 50, 71, 100, 140, 220, 360, 560}, {8, 11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360}};
	        double[,] m7d6 = {{4, 6, 8, 12, 16, 22, 32, 45, 63, 100, 160, 250}, {5, 8, 10, 16, 20, 28, 40, 56, 80, 125, 200, 320}, {11, 16, 20, 32, 40, 56, 80, 110, 160, 250, 400, 630}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m7d7 = {{4.5, 6, 9, 12, 18, 25, 32, 45, 63, 100, 160, 280}, {5.5, 8, 11, 16, 22, 32, 40, 56, 80, 125, 200, 360}, {12, 18, 25, 32, 45, 63, 90, 125, 180, 280, 450, 750}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        double[,] m7d8 = {{4.5, 7, 9, 12, 18, 25, 36, 50, 71, 110, 180, 280}, {5.5, 9, 11, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {12, 18, 25, 36, 50, 71, 100, 140, 200, 320, 500, 800}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        double[,] m7d9 = {{5, 7, 10, 14, 20, 25, 36, 50, 71, 110, 180, 280}, {6, 9, 12, 16, 25, 32, 45, 63, 90, 140, 220, 360}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 360, 560, 850}, {11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 500}};
	        double[,] m7d10 = {{5, 7, 10, 14, 20, 28, 40, 56, 71, 125, 200, 320}, {6, 9, 12, 18, 25, 36, 50, 71, 100, 160, 250, 400}, {16, 22, 32, 45, 63, 90, 125, 180, 220, 360, 560, 1000}, {12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400, 560}};
	        double[,] m7d11 = {{5.5, 7, 11, 14, 20, 28, 40, 56, 80, 125, 200, 320}, {7, 9, 14, 18, 25, 36, 50, 71, 100, 160, 250, 400}, {16, 22, 32, 45, 63, 90, 125, 180, 250, 400, 630, 1000}, {14, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400, 560}};
	        double[,] m8d1 = new double[4, 12];
	        double[,] m8d2 = new double[4, 12];
	        double[,] m8d3 = new double[4, 12];
	        double[,] m8d4 = {{6, 8, 12, 16, 22, 32, 45, 63, 80, 140, 220, 360}, {7, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {9, 12, 18, 25, 36, 50, 71, 100, 125, 200, 360, 560}, {8, 12, 16, 25, 32, 50, 71, 90, 140, 180, 280, 360}};
	        double[,] m8d5 = {{6, 8, 12, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {8, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 250, 400, 630}, {9, 14, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400}};
	        double[,] m8d6 = {{6, 8, 12, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {8, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 280, 450, 710}, {10, 14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450}};
	        double[,] m8d7 = {{6, 8, 12, 16, 22, 32, 45, 63, 90, 140, 220, 360}, {8, 10, 14, 20, 28, 40, 56, 80, 110, 180, 280, 450}, {14, 18, 25, 36, 50, 71, 100, 140, 180, 320, 500, 800}, {11, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 500}};
	        double[,] m8d8 = {{6, 9, 12, 18, 25, 36, 50, 63, 90, 140, 250, 400}, {8, 12, 16, 22, 32, 45, 63, 80, 125, 180, 320, 500}, {14, 20, 28, 40, 56, 80, 110, 140, 200, 320, 560, 850}, {12, 16, 22, 32, 45, 63, 90, 125, 180, 250, 360, 500}};
	        double[,] m8d9 = {{7, 10, 14, 18, 25, 36, 50, 71, 100, 160, 250, 400}, {8, 12, 16, 22, 32, 45, 63, 90, 125, 180, 320, 500}, {16, 22, 32, 45, 63, 80, 110, 160, 220, 360, 560, 900}, {12, 18, 25, 36, 50, 71, 100, 140, 200, 280, 400, 560}};
	        double[,] m8d10 = {{7, 10, 14, 20, 25, 36, 50, 71, 100, 160, 250, 400}, {9, 12, 18, 25, 32, 45, 63, 90, 125, 220, 320, 500}, {18, 25, 36, 45, 63, 90, 125, 180, 250, 400, 630, 1000}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450, 630}};
	        double[,] m8d11 = {{7, 10, 14, 20, 28, 36, 56, 80, 110, 180, 280, 450}, {9, 12, 18, 25, 36, 50, 71, 100, 140, 220, 360, 560}, {18, 25, 36, 50, 71, 100, 140, 200, 280, 450, 710, 1100}, {14, 20, 28, 40, 56, 80, 110, 160, 220, 320, 450, 630}};
	        // profileM{module band}: rows ffA, fHA and FA, and 12 grade columns. These are looked
	        // up by module band alone; Diam plays no part.
	        double[,] profileM1 = {{1, 1.5, 2, 3, 4.5, 6, 9, 12, 16, 28, 45, 71}, {1, 1.5, 2, 3, 4, 5, 7, 10, 14, 22, 36, 56}, {1.5, 2, 3, 4, 6, 8, 12, 16, 22, 36, 56, 90}};
	        double[,] profileM2 = {{1.5, 2, 3, 4, 6, 8, 11, 16, 22, 36, 56, 90}, {1, 1.5, 2, 3, 4.5, 6, 9, 12, 18, 28, 45, 71}, {2, 3, 4, 5, 7, 10, 14, 20, 28, 45, 71, 110}};
	        double[,] profileM3 = {{2, 3, 4, 5, 7, 10, 14, 20, 28, 45, 71, 125}, {1.5, 2, 3, 4, 5.5, 7, 10, 14, 20, 32, 50, 80}, {2.5, 3.5, 5, 7, 9, 12, 18, 25, 36, 56, 90, 140}};
	        double[,] profileM4 = {{2.5, 3.5, 5, 7, 10, 14, 20, 28, 40, 63, 100, 160}, {2, 2.5, 3.5, 5, 7, 9, 12, 18, 25, 40, 63, 100}, {3, 4, 6, 8, 12, 16, 22, 32, 45, 71, 110, 180}};
	        double[,] profileM5 = {{3, 4.5, 6, 9, 12, 18, 25, 36, 50, 80, 125, 200}, {2, 3, 4, 6, 8, 12, 16, 22, 32, 50, 80, 125}, {4, 5.5, 8, 11, 16, 22, 28, 40, 56, 90, 140, 250}};
	        double[,] profileM6 = {{4, 6, 8, 12, 16, 22, 32, 45, 63, 110, 160, 250}, {3, 4, 5.5, 8, 11, 16, 22, 28, 40, 71, 110, 180}, {5, 7, 10, 14, 20, 28, 40, 56, 80, 125, 200, 320}};
	        double[,] profileM7 = {{6, 8, 11, 16, 22, 32, 45, 63, 80, 140, 220, 360}, {4, 5.5, 8, 10, 14, 20, 28, 40, 56, 90, 140, 220}, {7, 10, 14, 20, 25, 36, 56, 71, 100, 160, 250, 400}};
	        // Grades 1 to 4 hold 0 in this module band. A T request for them returns 0, and a Q
	        // search passes over them unless the deviation is exactly 0.
	        double[,] profileM8 = {{0, 0, 0, 0, 32, 45, 63, 90, 125, 200, 320, 500}, {0, 0, 0, 0, 22, 28, 40, 56, 80, 125, 200, 320}, {0, 0, 0, 0, 36, 50, 71, 100, 140, 220, 360, 560}};
	        // helixW{width band}: rows FB, fHB and ffB, and 12 grade columns. These are looked up
	        // by the Width band alone.
	        double[,] helixW1 = {{2.5, 3.5, 4.5, 5.5, 7, 9, 13, 18, 28, 45, 71, 110}, {2, 2.5, 3, 4, 6, 8, 11, 16, 25, 36, 56, 90}, {1.5, 2.5, 3, 3.5, 4.5, 5.5, 7, 9, 14, 25, 40, 63}};
	        double[,] helixW2 = {{3, 4, 5, 6, 8, 10, 15, 20, 32, 50, 80, 125}, {2, 2.5, 3.5, 4.5, 6.5, 9, 13, 18, 28, 40, 63, 100}, {2, 3, 4, 5, 6, 7, 9, 12, 18, 28, 45, 71}};
	        double[,] helixW3 = {{4, 5, 6, 8, 10, 12, 18, 25, 40, 63, 100, 160}, {2.5, 3, 4, 5, 7, 10, 14, 20, 28, 45, 71, 110}, {3, 4, 5, 6, 7, 9, 12, 18, 28, 45, 63, 110}};
	        double[,] helixW4 = {{5, 6, 8, 10, 12, 16, 22, 32, 50, 80, 125, 200}, {3, 3.5, 4.5, 6, 8, 11, 16, 22, 32, 50, 80, 125}, {4, 5, 7, 8, 9, 12, 16, 25, 40, 63, 100, 160}};
	        double[,] helixW5 = {{5, 6, 8, 10, 12, 16, 22, 32, 50, 80, 125, 200}, {3, 3.5, 4.5, 6, 8, 11, 16, 22, 32, 50, 80, 125}, {4, 5, 7, 8, 9, 12, 16, 25, 40, 63, 100, 160}};
	        // QualType 2/3 band limits. A value between two limits is replaced by their geometric
	        // mean; a value at or below the first limit, or above the last, is used as it is.
	        double[] IsoDiamBand = {5.0, 20, 50, 125, 280, 560, 1000, 1600, 2500, 4000, 6000, 8000, 10000}; // Diameter bands
	        double[] IsoModuleBand = {0.5, 2.0, 3.5, 6, 10, 16, 25, 40, 70}; // Module bands
	        double[] IsoWidthBand = {4.0, 10, 20, 40, 80, 160, 250, 400, 650, 1000}; // Width bands
	        // Scratch copy of one table row. The QualType 1 Q searches scan its 12 tolerances from
	        // grade 1 upward.
	        double[] GearRoundTemp = new double[12];
	        // Loop counters and 1-based band numbers. bandRow and bandCol are 0 when no band
	        // matched.
	        int i, k, jj, ih, bandRow, bandCol;

	        // Units 0 selects the "IN" rules: the dn formulas in QualType 0, and a 2.54 scale on
	        // input and output in QualTypes 1 to 3. Any other Units value selects the metric
	        // rules.
	        if (Units == 0)
	        {
	            in_ = "Y";
	        }
	        else
	        {
	            in_ = "N";
	        }

	        // Check input
	        if (QualType >= 0)
	        {
	            // A QualType above 3 is rejected before any output is touched.
	            if (QualType > 3)
	                return;
	            // A T request with a negative QNum is ignored. Q, S and other strings pass here
	            // whatever QNum holds.
	            if (!(QorT == "T") || QNum >= 0)
	            {
	                // T fills TolVal only when it is at most 0.01 on entry; a larger value is kept
	                // and returned. S avoids this guard, because it is tested before it is turned
	                // into T.
	                if (QorT == "T" && TolVal > 0.01)
	                    return;
	                // From here on S acts as T. QorT is a by-value string, so the caller's
	                // argument keeps its own value.
	                if (QorT == "S")
	                    QorT = "T";

	                switch (QualType)
	                {
	                    // QualType 0 handles Fr, fp, Vphi and Vpsi. parIndex here only marks that
	                    // a known item was found; its number is not used again.
	                    case 0:
	                        if (DevPar == "Fr")
	                        {
	                            parIndex = 1;
	                        }
	                        else if (DevPar == "fp")
	                        {
	                            parIndex = 2;
	                        }
	                        else if (DevPar == "Vphi")
	                        {
	                            parIndex = 3;
	                        }
	                        else if (DevPar == "Vpsi")
	                        {
	                            parIndex = 4;
	                        }
	                        else
	                        {
	                            parIndex = 0;
	                        }
	                        // Unknown item: Q answers −2, and T leaves TolVal as it was.
	                        if (parIndex == 0)
	                        {
	                            if (QorT == "Q")
	                                QNum = -2; // non-matching parameter
	                            return;
	                        }

	                        // Input data is applicable
	                        x = Math.Abs(Deviation);
	                        // The 0.001 floor keeps the ratio c in the Q formulas above 0, so
	                        // Math.Log stays finite for a zero deviation.
	                        x = Math.Max(x, 0.001);
	                        // Geometry that is too small sets QNum to −1 for both T and Q. TolVal
	                        // is left unchanged, even for T.
	                        if (Module < 0.1 || Diam < 0.1 || Width < 0.1)
	                        {
	                            QNum = -1;
	                            return;
	                        }

	                        // Units - Determine if English or Metric units are used
	                        if (in_ == "N")
	                        {
	                            // Metric results go through the "AGMA" "MM" rounding steps of
	                            // GearRound.
	                            roundUnit = "MM";
	                            // y is ZNBR divided by the cosine of Beta, with Beta in degrees:
	                            // Beta 0 gives y = ZNBR, and Beta 60 gives 2·ZNBR. Each metric
	                            // range check below requires y from 6 to min(1200, 10000/Module).
	                            y = ZNBR / Math.Cos(Beta * DEG2RAD);
	                            if (QorT == "T")
	                            {
	                                // Outer grade range for a metric T request. Each item narrows
	                                // it further below; outside it TolVal is set to 0.
	                                if (QNum < 3 || QNum > 15)
	                                {
	                                    TolVal = 0;
	                                    return;
	                                }
	                            }

	                            if (DevPar == "Fr")
	                            {
	                                // Because & binds tighter than |, the guard inside rejects
	                                // grades 5 and lower below module 3, grades 6 and lower below
	                                // module 1.25, y outside its range, and Module above 50.
	                                if (QorT == "T")
	                                {
	                                    // Trap the exceptions
	                                    if (Module < 3 & QNum <= 5 | (Module < 1.25 & QNum <= 6 | (y < 6 | y > Math.Min(1200, 10000 / Module) | Module > 50)))
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }

	                                    // Each grade below 8 multiplies by 1.4. Example: Module 4
	                                    // and y 40 give 14.255·2.406·2.721 ≈ 93.3 at grade 8,
	                                    // which rounds to 94; grade 7 gives about 130.6, which
	                                    // rounds to 130.
	                                    tolRaw = 14.255 * Math.Pow(y, 0.238) * Math.Pow(Module, 0.722) * Math.Pow(1.4, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    // Q checks only y and Module above 50. It does not apply
	                                    // the grade-dependent module limits that T uses.
	                                    if (y < 6 | y > Math.Min(1200, 10000 / Module) | Module > 50)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // c is the deviation measured in grade-8 tolerances; each
	                                    // factor of 1.4 in c moves one grade. c = 1 gives cx 8, c
	                                    // = 1.4 gives 7, and c = 1.96 gives 6. The grade comes
	                                    // from the unrounded formula, not from GearRound.
	                                    c = x / (14.255 * Math.Pow(y, 0.238) * Math.Pow(Module, 0.722));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.4);
	                                    // The int cast drops the fraction, so for a positive cx of
	                                    // 7.6 the result is 7, the finest grade whose tolerance
	                                    // still covers x. The result is then clamped to 3..15
	                                    // instead of being set to −1, so a deviation beyond grade
	                                    // 3 still reports 3.
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(3, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "fp")
	                            {
	                                // fp allows grades 6 to 15 and Module from 1.25 to 50, and its
	                                // step factor is 1.42 instead of 1.4.
	                                if (QorT == "T")
	                                {
	                                    // Trap the exceptions
	                                    if (QNum < 6 || QNum > 15 || y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50)
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Each grade below 8 multiplies by 1.42. At grade 8 this
	                                    // is 7.289·y^0.177·Module^0.401, then rounded.
	                                    tolRaw = 7.289 * Math.Pow(y, 0.177) * Math.Pow(Module, 0.401) * Math.Pow(1.42, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    // Trap the exceptions
	                                    if (y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // Same inversion as for Fr, using log base 1.42. The grade
	                                    // is truncated and clamped to 6..15.
	                                    c = x / (7.289 * Math.Pow(y, 0.177) * Math.Pow(Module, 0.401));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.42);
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(6, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "Vphi")
	                            {
	                                // Vphi allows grades 8 to 15, with the same y and module
	                                // limits as fp.
	                                if (QorT == "T")
	                                {
	                                    // Trap the exceptions
	                                    if (QNum < 8 || QNum > 15 || y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50)
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Step factor 1.4, with its own coefficient and exponents
	                                    // on y and Module.
	                                    tolRaw = 8.125 * Math.Pow(y, 0.154) * Math.Pow(Module, 0.589) * Math.Pow(1.4, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    // Trap the exceptions
	                                    if (y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // Inverts the Vphi formula with log base 1.4. The grade is
	                                    // truncated and clamped to 8..15.
	                                    c = x / (8.125 * Math.Pow(y, 0.154) * Math.Pow(Module, 0.589));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.4);
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(8, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "Vpsi")
	                            {
	                                // Vpsi also requires Width at most 250, and instead of a power
	                                // of a step factor it uses a cubic in the grade.
	                                if (QorT == "T")
	                                {
	                                    // Trap the exceptions
	                                    if (QNum < 8 || QNum > 15 || y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50 | Width > 250)
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Cubic in QNum, evaluated in Horner form: grade 8 gives
	                                    // about 12.45 and grade 15 about 2.61, so the value falls
	                                    // as the grade rises.
	                                    c = ((-0.0062 * QNum + 0.34641) * QNum - 6.8371) * QNum + 48.148;
	                                    // Up to Width 25 the cubic is used as it is. Above that it
	                                    // is scaled by 0.0974·Width^0.72, which is about 0.99 at
	                                    // Width 25, so the two branches nearly meet there.
	                                    if (Width <= 25)
	                                    {
	                                        tolRaw = c;
	                                    }
	                                    else
	                                    {
	                                        tolRaw = 0.0974 * c * Math.Pow(Width, 0.72);
	                                    }
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    // Trap the exceptions
	                                    if (y < 6 | y > Math.Min(1200, 10000 / Module) | Module < 1.25 | Module > 50 | Width > 250)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // The cubic has no closed-form inverse here, so Q walks
	                                    // from grade 15 down to 8 and stops at the first grade
	                                    // whose rounded tolerance covers x. TolVal is overwritten
	                                    // at each step; it ends as that grade's tolerance, or as
	                                    // grade 8's when −1 is returned.
	                                    QNum = 15;
	                                    while (QNum >= 8)
	                                    {
	                                        c = ((-0.0062 * QNum + 0.34641) * QNum - 6.8371) * QNum + 48.148;
	                                        if (Width <= 25)
	                                        {
	                                            tolRaw = c;
	                                        }
	                                        else
	                                        {
	                                            tolRaw = 0.0974 * c * Math.Pow(Width, 0.72);
	                                        }
	                                        GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                        // Comparison against the rounded tolerance. The Q
	                                        // search therefore agrees with what T would return for
	                                        // that grade.
	                                        if (x <= TolVal)
	                                            return;
	                                        --QNum;
	                                    }
	                                    QNum = -1;
	                                    return;
	                                }
	                            }
	                        }
	                        else if (in_ == "Y")
	                        {
	                            // Units 0 selects the "AGMA" "IN" rounding steps, in which
	                            // anything up to 0.4 becomes 0.4.
	                            roundUnit = "IN";
	                            // dy is Width divided by 25.4, and dn is 25.4 divided by Module.
	                            // The formulas below use dn with negative exponents where the
	                            // metric ones use Module with positive ones.
	                            dy = Width / 25.4;
	                            dn = 25.4 / Module;
	                            // Same y as the metric path. Its upper limit here is min(1200,
	                            // 400·dn), and 400·dn equals 10160/Module.
	                            y = ZNBR / Math.Cos(Beta * DEG2RAD);
	                            if (QorT == "T")
	                            {
	                                // Outer grade range for a T request on the "IN" path. Each
	                                // item narrows it further below.
	                                if (QNum < 3 || QNum > 15)
	                                {
	                                    TolVal = 0;
	                                    return;
	                                }
	                            }
	                            if (DevPar == "Fr")
	                            {
	                                if (QorT == "T")
	                                {
	                                    // Rejects y out of range, dn below 0.5, dn above 8 for
	                                    // grades 5 and lower, and dn above 20 for grades 6 and up.
	                                    if (y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | (dn > 8 && QNum <= 5 || dn > 20 && QNum >= 6))
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Grade step factor 1.4 around grade 8, with dn raised to
	                                    // −0.722.
	                                    tolRaw = 58 * Math.Pow(y, 0.238) * Math.Pow(dn, -0.722) * Math.Pow(1.4, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    // Q checks dn below 0.5 and the y range; it applies no
	                                    // upper limit on dn.
	                                    if (dn < 0.5 | y < 6 | y > Math.Min(1200, 400 * dn))
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // Deviation measured in grade-8 tolerances, inverted with
	                                    // log base 1.4. The grade is then truncated and clamped to
	                                    // 3..15.
	                                    c = x / (58 * Math.Pow(y, 0.238) * Math.Pow(dn, -0.722));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.4);
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(3, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "fp")
	                            {
	                                if (QorT == "T")
	                                {
	                                    // fp on this path allows grades 6 to 15 and dn from 0.5 to
	                                    // 20.
	                                    if (QNum < 6 || QNum > 15 || y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | dn > 20)
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Step factor 1.42, with dn raised to −0.401.
	                                    tolRaw = 10.5 * Math.Pow(y, 0.177) * Math.Pow(dn, -0.401) * Math.Pow(1.42, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    if (y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | dn > 20)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // Inversion with log base 1.42. The grade is truncated and
	                                    // clamped to 6..15.
	                                    c = x / (10.5 * Math.Pow(y, 0.177) * Math.Pow(dn, -0.401));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.42);
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(6, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "Vphi")
	                            {
	                                if (QorT == "T")
	                                {
	                                    // Vphi allows grades 8 to 15 and the same dn limits as fp.
	                                    if (QNum < 8 || QNum > 15 || y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | dn > 20)
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Step factor 1.4, with dn raised to −0.589.
	                                    tolRaw = 21.5 * Math.Pow(y, 0.154) * Math.Pow(dn, -0.589) * Math.Pow(1.4, 8 - QNum);
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    if (y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | dn > 20)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }
	                                    // Inversion with log base 1.4. The grade is truncated and
	                                    // clamped to 8..15.
	                                    c = x / (21.5 * Math.Pow(y, 0.154) * Math.Pow(dn, -0.589));
	                                    cx = 8 - Math.Log(c) / Math.Log(1.4);
	                                    QNum = Math.Min(15, (int)cx);
	                                    QNum = Math.Max(8, QNum);
	                                    return;
	                                }
	                            }
	                            else if (DevPar == "Vpsi")
	                            {
	                                if (QorT == "T")
	                                {
	                                    // Vpsi on this path also requires dy at most 10.
	                                    if (QNum < 8 || QNum > 15 || y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | (dn > 20 | dy > 10))
	                                    {
	                                        TolVal = 0;
	                                        return;
	                                    }
	                                    // Cubic for this path: grade 8 gives about 4.90 and grade
	                                    // 15 about 1.03, falling as the grade rises.
	                                    c = ((-0.00244 * QNum + 0.13638) * QNum - 2.69177) * QNum + 18.956;
	                                    // Up to dy 1 the cubic is used as it is. Above that it is
	                                    // multiplied by dy^0.72, which equals 1 at dy 1, so the
	                                    // two branches meet.
	                                    if (dy <= 1)
	                                    {
	                                        tolRaw = c;
	                                    }
	                                    else
	                                    {
	                                        tolRaw = c * Math.Pow(dy, 0.72);
	                                    }
	                                    GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                    return;
	                                }
	                                else if (QorT == "Q")
	                                {
	                                    if (y < 6 | y > Math.Min(1200, 400 * dn) | dn < 0.5 | dn > 20 | dy > 10)
	                                    {
	                                        QNum = -1;
	                                        return;
	                                    }

	                                    // Same top-down walk as the metric Vpsi search, counting
	                                    // with ih. QNum is set before each test and reset to −1
	                                    // when the test fails, so after grade 8 misses, the loop
	                                    // ends with −1 and falls through to the shared return.
	                                    // TolVal is left holding the last tolerance computed.
	                                    for (ih = 15; ih >= 8; ih--)
	                                    {
	                                        c = ((-0.00244 * ih + 0.13638) * ih - 2.69177) * ih + 18.956;
	                                        if (dy <= 1)
	                                        {
	                                            tolRaw = c;
	                                        }
	                                        else
	                                        {
	                                            tolRaw = c * Math.Pow(dy, 0.72);
	                                        }
	                                        GearRound(ref TolVal, tolRaw, "AGMA", roundUnit);
	                                        QNum = ih;
	                                        if (x <= TolVal)
	                                            return;
	                                        QNum = -1;
	                                    }
	                                }
	                            }
	                        }
	                        // Reached when the item matched but QorT is neither T nor Q, and after
	                        // the "IN" Vpsi search ends without a match.
	                        return;
	                    // QualType 1 reads tolerances straight from the tables, grade 1 smallest.
	                    // T results are not passed through GearRound.
	                    case 1:
	                        // Determine if the input is applicable to this matrix
	                        outerindex = 0;
	                        // Sorts the item into one of the three table families. Any other
	                        // DevPar leaves outerindex at 0.
	                        if (DevPar == "fp" || DevPar == "fu" || DevPar == "Fp" || DevPar == "Fr")
	                        {
	                            outerindex = 1;
	                        }
	                        else if (DevPar == "ffA" || DevPar == "fHA" || DevPar == "FA")
	                        {
	                            outerindex = 2;
	                        }
	                        else if (DevPar == "FB" || DevPar == "fHB" || DevPar == "ffB")
	                        {
	                            outerindex = 3;
	                        }
	                        // Unknown item: Q answers −2. T sets TolVal to 0 only when it is below
	                        // 0.001, and otherwise keeps it.
	                        if (outerindex == 0)
	                        {
	                            if (QorT == "Q")
	                            {
	                                QNum = -2; // not applicable
	                                return;
	                            }
	                            else if (TolVal < 0.001)
	                            {
	                                TolVal = 0;
	                                return;
	                            }
	                            else
	                            {
	                                return;
	                            }
	                        }

	                        // Check applicablity and determine array indexes
	                        if (QorT == "T")
	                        {
	                            // T grades run from 1 to 12 here, so QNum − 1 is a valid column in
	                            // the lookups below.
	                            if (QNum < 1 || QNum > 12)
	                            {
	                                TolVal = 0;
	                                return;
	                            }
	                        }
	                        // Only Q sets x here, and without the 0.001 floor used by the other
	                        // QualTypes. The "Y" path multiplies x by 2.54 to match the table
	                        // scale, while T divides the table value by 2.54 instead.
	                        if (QorT == "Q")
	                        {
	                            x = Math.Abs(Deviation);
	                            if (in_ == "Y")
	                                x *= 2.54;
	                        }

	                        // Copies the 88 named tables into QArray each time QualType 1 gets
	                        // this far. The first index is the m number minus 1 and the second is
	                        // the d number minus 1, so a table edit above takes effect through
	                        // this mapping.
	                        for (i = 0; i < 4; i++)
	                        {
	                            for (k = 0; k < 12; k++)
	                            {
	                                QArray[0, 0, i, k] = m1d1[i, k];
	                                QArray[0, 1, i, k] = m1d2[i, k];
	                                QArray[0, 2, i, k] = m1d3[i, k];
	                                QArray[0, 3, i, k] = m1d4[i, k];
	                                QArray[0, 4, i, k] = m1d5[i, k];
	                                QArray[0, 5, i, k] = m1d6[i, k];
	                                QArray[0, 6, i, k] = m1d7[i, k];
	                                QArray[0, 7, i, k] = m1d8[i, k];
	                                QArray[0, 8, i, k] = m1d9[i, k];
	                                QArray[0, 9, i, k] = m1d10[i, k];
	                                QArray[0, 10, i, k] = m1d11[i, k];
	                                QArray[1, 0, i, k] = m2d1[i, k];
	                                QArray[1, 1, i, k] = m2d2[i, k];
	                                QArray[1, 2, i, k] = m2d3[i, k];
	                                QArray[1, 3, i, k] = m2d4[i, k];
	                                QArray[1, 4, i, k] = m2d5[i, k];
	                                QArray[1, 5, i, k] = m2d6[i, k];
	                                QArray[1, 6, i, k] = m2d7[i, k];
	                                QArray[1, 7, i, k] = m2d8[i, k];
	                                QArray[1, 8, i, k] = m2d9[i, k];
	                                QArray[1, 9, i, k] = m2d10[i, k];
	                                QArray[1, 10, i, k] = m2d11[i, k];
	                                QArray[2, 0, i, k] = m3d1[i, k];
	                                QArray[2, 1, i, k] = m3d2[i, k];
	                                QArray[2, 2, i, k] = m3d3[i, k];
	                                QArray[2, 3, i, k] = m3d4[i, k];
	                                QArray[2, 4, i, k] = m3d5[i, k];
	                                QArray[2, 5, i, k] = m3d6[i, k];
	                                QArray[2, 6, i, k] = m3d7[i, k];
	                                QArray[2, 7, i, k] = m3d8[i, k];
	                                QArray[2, 8, i, k] = m3d9[i, k];
	                                QArray[2, 9, i, k] = m3d10[i, k];
	                                QArray[2, 10, i, k] = m3d11[i, k];
	                                QArray[3, 0, i, k] = m4d1[i, k];
	                                QArray[3, 1, i, k] = m4d2[i, k];
	                                QArray[3, 2, i, k] = m4d3[i, k];
	                                QArray[3, 3, i, k] = m4d4[i, k];
	                                QArray[3, 4, i, k] = m4d5[i, k];
	                                QArray[3, 5, i, k] = m4d6[i, k];
	                                QArray[3, 6, i, k] = m4d7[i, k];
	                                QArray[3, 7, i, k] = m4d8[i, k];
	                                QArray[3, 8, i, k] = m4d9[i, k];
	                                QArray[3, 9, i, k] = m4d10[i, k];
	                                QArray[3, 10, i, k] = m4d11[i, k];
	                                QArray[4, 0, i, k] = m5d1[i, k];
	                                QArray[4, 1, i, k] = m5d2[i, k];
	                                QArray[4, 2, i, k] = m5d3[i, k];
	                                QArray[4, 3, i, k] = m5d4[i, k];
	                                QArray[4, 4, i, k] = m5d5[i, k];
	                                QArray[4, 5, i, k] = m5d6[i, k];
	                                QArray[4, 6, i, k] = m5d7[i, k];
	                                QArray[4, 7, i, k] = m5d8[i, k];
	                                QArray[4, 8, i, k] = m5d9[i, k];
	                                QArray[4, 9, i, k] = m5d10[i, k];
	                                QArray[4, 10, i, k] = m5d11[i, k];
	                                QArray[5, 0, i, k] = m6d1[i, k];
	                                QArray[5, 1, i, k] = m6d2[i, k];
	                                QArray[5, 2, i, k] = m6d3[i, k];
	                                QArray[5, 3, i, k] = m6d4[i, k];
	                                QArray[5, 4, i, k] = m6d5[i, k];
	                                QArray[5, 5, i, k] = m6d6[i, k];
	                                QArray[5, 6, i, k] = m6d7[i, k];
	                                QArray[5, 7, i, k] = m6d8[i, k];
	                                QArray[5, 8, i, k] = m6d9[i, k];
	                                QArray[5, 9, i, k] = m6d10[i, k];
	                                QArray[5, 10, i, k] = m6d11[i, k];
	                                QArray[6, 0, i, k] = m7d1[i, k];
	                                QArray[6, 1, i, k] = m7d2[i, k];
	                                QArray[6, 2, i, k] = m7d3[i, k];
	                                QArray[6, 3, i, k] = m7d4[i, k];
	                                QArray[6, 4, i, k] = m7d5[i, k];
	                                QArray[6, 5, i, k] = m7d6[i, k];
	                                QArray[6, 6, i, k] = m7d7[i, k];
	                                QArray[6, 7, i, k] = m7d8[i, k];
	                                QArray[6, 8, i, k] = m7d9[i, k];
	                                QArray[6, 9, i, k] = m7d10[i, k];
	                                QArray[6, 10, i, k] = m7d11[i, k];
	                                QArray[7, 0, i, k] = m8d1[i, k];
	                                QArray[7, 1, i, k] = m8d2[i, k];
	                                QArray[7, 2, i, k] = m8d3[i, k];
	                                QArray[7, 3, i, k] = m8d4[i, k];
	                                QArray[7, 4, i, k] = m8d5[i, k];
	                                QArray[7, 5, i, k] = m8d6[i, k];
	                                QArray[7, 6, i, k] = m8d7[i, k];
	                                QArray[7, 7, i, k] = m8d8[i, k];
	                                QArray[7, 8, i, k] = m8d9[i, k];
	                                QArray[7, 9, i, k] = m8d10[i, k];
	                                QArray[7, 10, i, k] = m8d11[i, k];
	                            }
	                        }
	                        // The profile tables go in by module band: profileM1 is index 0, up to
	                        // profileM8 at index 7.
	                        for (i = 0; i < 3; i++)
	                        {
	                            for (k = 0; k < 12; k++)
	                            {
	                                BVArray_fma_fHA_FA[0, i, k] = profileM1[i, k];
	                                BVArray_fma_fHA_FA[1, i, k] = profileM2[i, k];
	                                BVArray_fma_fHA_FA[2, i, k] = profileM3[i, k];
	                                BVArray_fma_fHA_FA[3, i, k] = profileM4[i, k];
	                                BVArray_fma_fHA_FA[4, i, k] = profileM5[i, k];
	                                BVArray_fma_fHA_FA[5, i, k] = profileM6[i, k];
	                                BVArray_fma_fHA_FA[6, i, k] = profileM7[i, k];
	                                BVArray_fma_fHA_FA[7, i, k] = profileM8[i, k];
	                            }
	                        }
	                        // The helix tables go in by width band: helixW1 is index 0, up to
	                        // helixW5 at index 4.
	                        for (i = 0; i < 3; i++)
	                        {
	                            for (k = 0; k < 12; k++)
	                            {
	                                BVArray_FB_fHB_ffB[0, i, k] = helixW1[i, k];
	                                BVArray_FB_fHB_ffB[1, i, k] = helixW2[i, k];
	                                BVArray_FB_fHB_ffB[2, i, k] = helixW3[i, k];
	                                BVArray_FB_fHB_ffB[3, i, k] = helixW4[i, k];
	                                BVArray_FB_fHB_ffB[4, i, k] = helixW5[i, k];
	                            }
	                        }

	                        // 0 means no band matched; the check below turns that into −1 for Q,
	                        // or into the TolVal rule for T.
	                        bandRow = 0;

	                        // The pitch/runout and profile families are banded by Module; the
	                        // helix family is banded by Width instead.
	                        if (outerindex == 1 || outerindex == 2)
	                        {
	                            // Example: Module 4 lies in (3.55, 6], so bandRow is 4 and the
	                            // m4d* and profileM4 tables are used. A Module above 70 matches no
	                            // band.
	                            for (jj = 1; jj <= 8; jj++)
	                            {
	                                if (Module > DiameterAr[jj - 1] && Module <= DiameterAr[jj])
	                                {
	                                    bandRow = jj;
	                                }
	                            }

	                            // A Module up to 1 (within p), including 0 or a negative value,
	                            // goes into band 1 instead of staying unmatched.
	                            if (Module - 1 < p)
	                            {
	                                bandRow = 1;
	                            }
	                        }
	                        else if (outerindex == 3)
	                        {
	                            // Width in (0, 20] is band 1, (20, 40] is band 2, and (40, 100] is
	                            // band 3. A Width of 0 or less stays unmatched.
	                            for (jj = 1; jj <= 4; jj++)
	                            {
	                                if (Width > BandBevelWidth[jj - 1] && Width <= BandBevelWidth[jj])
	                                {
	                                    bandRow = jj;
	                                }
	                            }
	                            // Any Width above 100 ends in band 5, whatever the loop chose.
	                            if (Width > BandBevelWidth[3])
	                                bandRow = 5;
	                        }

	                        // Diameter band. For the fp/fu/Fp/Fr tables it is the second QArray
	                        // index.
	                        bandCol = 0;

	                        // Only the pitch and runout tables depend on diameter. Example: Diam
	                        // 100 lies in (50, 125], so bandCol is 3.
	                        if (outerindex == 1)
	                        {
	                            for (jj = 1; jj <= 11; jj++)
	                            {
	                                if (Diam > DiamBand[jj - 1] && Diam <= DiamBand[jj])
	                                {
	                                    bandCol = jj;
	                                }
	                            }
	                        }
	                        else
	                        {
	                            // Profile and helix tables have no diameter index, so bandCol is
	                            // set to 1 just so the check below passes.
	                            bandCol = 1;
	                        }

	                        // Unmatched band: Q answers −1. T sets TolVal to 0 only when it is
	                        // below 0.001, and otherwise keeps it.
	                        if (bandRow == 0 || bandCol == 0)
	                        {
	                            if (QorT == "Q")
	                            {
	                                QNum = -1; // Diameter, module or width range not matched
	                                return;
	                            }
	                            else if (TolVal < 0.001)
	                            {
	                                TolVal = 0;
	                                return;
	                            }
	                            else
	                            {
	                                return;
	                            }
	                        }

	                        // parIndex picks the row inside each 4-row table: fp 0, fu 1, Fp 2, Fr
	                        // 3.
	                        if (outerindex == 1)
	                        {
	                            if (DevPar == "fp")
	                            {
	                                parIndex = 0;
	                            }
	                            else if (DevPar == "fu")
	                            {
	                                parIndex = 1;
	                            }
	                            else if (DevPar == "Fp")
	                            {
	                                parIndex = 2;
	                            }
	                            else if (DevPar == "Fr")
	                            {
	                                parIndex = 3;
	                            }
	                            if (QorT == "T")
	                            {
	                                // Example: fp with Module 4, Diam 100 and grade 5 reads m4d3
	                                // row 0, column 4, which holds 7; on the "Y" path the result
	                                // is 7/2.54.
	                                TolVal = QArray[bandRow - 1, bandCol - 1, parIndex, QNum - 1];
	                                if (in_ == "Y")
	                                    TolVal /= 2.54;
	                                return;
	                            }
	                            else if (!(QorT == "Q"))
	                            {
	                                // Any QorT other than T or Q leaves both outputs unchanged.
	                                return;
	                            }
	                            else
	                            {
	                                // Copies the row and scans it from grade 1 upward; the first
	                                // table value at least x gives the grade. Example: m4d3 row 0
	                                // starts 2, 2.5, 3.5, 5, 7, so a deviation of 6 gives QNum 5.
	                                for (jj = 0; jj < 12; jj++)
	                                    GearRoundTemp[jj] = QArray[bandRow - 1, bandCol - 1, parIndex, jj];
	                                // Stays −1 when x exceeds all 12 grades. TolVal is not changed
	                                // by this search.
	                                QNum = -1; // Out of range case
	                                for (jj = 0; jj < 12; jj++)
	                                {
	                                    if (x <= GearRoundTemp[jj])
	                                    {
	                                        QNum = jj + 1;
	                                        return;
	                                    }
	                                }
	                                return;
	                            }
	                        }
	                        else if (outerindex == 2)
	                        {
	                            // Profile rows: ffA 0, fHA 1, FA 2.
	                            if (DevPar == "ffA")
	                            {
	                                parIndex = 0;
	                            }
	                            else if (DevPar == "fHA")
	                            {
	                                parIndex = 1;
	                            }
	                            else if (DevPar == "FA")
	                            {
	                                parIndex = 2;
	                            }

	                            if (QorT == "T")
	                            {
	                                // The profile lookup uses only the module band and the grade;
	                                // Diam is ignored.
	                                TolVal = BVArray_fma_fHA_FA[bandRow - 1, parIndex, QNum - 1];
	                                if (in_ == "Y")
	                                    TolVal /= 2.54;
	                                return;
	                            }
	                            else if (!(QorT == "Q"))
	                            {
	                                return;
	                            }
	                            else
	                            {
	                                // Same upward scan as for pitch, over the profile row of this
	                                // module band.
	                                for (jj = 0; jj < 12; jj++)
	                                    GearRoundTemp[jj] = BVArray_fma_fHA_FA[bandRow - 1, parIndex, jj];
	                                QNum = -1; // Trap for out of range
	                                for (jj = 0; jj < 12; jj++)
	                                {
	                                    if (x <= GearRoundTemp[jj])
	                                    {
	                                        QNum = jj + 1;
	                                        return;
	                                    }
	                                }
	                                return;
	                            }
	                        }
	                        else if (outerindex == 3)
	                        {
	                            // Helix rows: FB 0, fHB 1, ffB 2.
	                            if (DevPar == "FB")
	                            {
	                                parIndex = 0;
	                            }
	                            else if (DevPar == "fHB")
	                            {
	                                parIndex = 1;
	                            }
	                            else if (DevPar == "ffB")
	                            {
	                                parIndex = 2;
	                            }
	                            if (QorT == "T")
	                            {
	                                // The helix lookup uses only the Width band and the grade.
	                                TolVal = BVArray_FB_fHB_ffB[bandRow - 1, parIndex, QNum - 1];
	                                if (in_ == "Y")
	                                    TolVal /= 2.54;
	                                return;
	                            }
	                            else if (!(QorT == "Q"))
	                            {
	                                return;
	                            }
	                            else
	                            {
	                                // Same upward scan over the helix row of this Width band. QNum
	                                // stays −1 if every grade is exceeded.
	                                for (jj = 0; jj < 12; jj++)
	                                    GearRoundTemp[jj] = BVArray_FB_fHB_ffB[bandRow - 1, parIndex, jj];
	                                QNum = -1; // Trap for out of range
	                                for (jj = 0; jj < 12; jj++)
	                                {
	                                    if (x <= GearRoundTemp[jj])
	                                    {
	                                        QNum = jj + 1;
	                                        return;
	                                    }
	                                }
	                                return;
	                            }
	                        }
	                        // Reached when QorT is neither T nor Q and no family branch returned.
	                        return;
	                    // QualTypes 2 and 3 share one rule, so both give the same results.
	                    case 2:
	                    case 3:
	                        // Nine items are handled here. parIndex only marks that a known item
	                        // was found; 0 means unknown.
	                        if (DevPar == "Fp")
	                        {
	                            parIndex = 1;
	                        }
	                        else if (DevPar == "fp")
	                        {
	                            parIndex = 2;
	                        }
	                        else if (DevPar == "Fr")
	                        {
	                            parIndex = 3;
	                        }
	                        else if (DevPar == "fHA")
	                        {
	                            parIndex = 4;
	                        }
	                        else if (DevPar == "FA")
	                        {
	                            parIndex = 5;
	                        }
	                        else if (DevPar == "ffA")
	                        {
	                            parIndex = 6;
	                        }
	                        else if (DevPar == "fHB")
	                        {
	                            parIndex = 7;
	                        }
	                        else if (DevPar == "FB")
	                        {
	                            parIndex = 8;
	                        }
	                        else if (DevPar == "ffB")
	                        {
	                            parIndex = 9;
	                        }
	                        else
	                        {
	                            parIndex = 0;
	                        }

	                        // Unknown item: Q answers −2, and T leaves TolVal as it was.
	                        if (parIndex == 0)
	                        {
	                            if (QorT == "Q")
	                                QNum = -2; // non-matching parameter
	                            return;
	                        }

	                        // x gets the same 0.001 floor as in QualType 0. Only Q scales it by
	                        // 2.54 on the "Y" path; T divides the final tolerance instead.
	                        x = Math.Abs(Deviation);
	                        x = Math.Max(x, 0.001);
	                        if (in_ == "Y" && QorT == "Q")
	                            x *= 2.54;
	                        // Bad geometry resets both outputs here: QNum becomes −1 and TolVal
	                        // becomes 0.
	                        if (Module < 0.1 || Diam < 0.1 || Width < 0.1)
	                        {
	                            QNum = -1;
	                            TolVal = 0;
	                            return;
	                        }

	                        // bandCol counts how many limits Diam exceeds. Diam 100 exceeds 5, 20
	                        // and 50, so bandCol is 3.
	                        bandCol = 0;
	                        for (jj = 1; jj <= 13; jj++)
	                        {
	                            if (Diam > IsoDiamBand[jj - 1])
	                            {
	                                bandCol = jj;
	                            }
	                        }
	                        // At or below the first limit, or above the last, no band has both
	                        // ends, so the raw value is used.
	                        if (bandCol == 0 || bandCol == 13)
	                        {
	                            diamMean = Diam;
	                        }
	                        else
	                        {
	                            // Geometric mean of the band ends: Diam 100 gives √(50·125) ≈
	                            // 79.06, so every Diam in (50, 125] gets the same tolerance.
	                            diamMean = Math.Sqrt(IsoDiamBand[bandCol - 1] * IsoDiamBand[bandCol]);
	                        }

	                        // Module bands work the same way. Module 4 exceeds 0.5, 2 and 3.5, so
	                        // bandCol is 3.
	                        bandCol = 0;
	                        for (jj = 1; jj <= 9; jj++)
	                        {
	                            if (Module > IsoModuleBand[jj - 1])
	                            {
	                                bandCol = jj;
	                            }
	                        }
	                        if (bandCol == 0 || bandCol == 9)
	                        {
	                            moduleMean = Module;
	                        }
	                        else
	                        {
	                            // Module 4 gives √(3.5·6) ≈ 4.58.
	                            moduleMean = Math.Sqrt(IsoModuleBand[bandCol - 1] * IsoModuleBand[bandCol]);
	                        }

	                        bandCol = 0;
	                        // Width bands work the same way. Width 30 lies in (20, 40], so
	                        // widthMean is √800 ≈ 28.28.
	                        for (jj = 1; jj <= 10; jj++)
	                        {
	                            if (Width > IsoWidthBand[jj - 1])
	                            {
	                                bandCol = jj;
	                            }
	                        }
	                        if (bandCol == 0 || bandCol == 10)
	                        {
	                            widthMean = Width;
	                        }
	                        else
	                        {
	                            widthMean = Math.Sqrt(IsoWidthBand[bandCol - 1] * IsoWidthBand[bandCol]);
	                        }

	                        // Grade-5 base value for each item: profile items use moduleMean and
	                        // diamMean, helix items use diamMean and widthMean. ffB and fHB share
	                        // one formula.
	                        if (DevPar == "ffA")
	                        {
	                            tolBase = 2.5 * Math.Sqrt(moduleMean) + 0.17 * Math.Sqrt(diamMean) + 0.5;
	                        }
	                        else if (DevPar == "ffB")
	                        {
	                            tolBase = 0.07 * Math.Sqrt(diamMean) + 0.45 * Math.Sqrt(widthMean) + 3;
	                        }
	                        else if (DevPar == "fHA")
	                        {
	                            tolBase = 2 * Math.Sqrt(moduleMean) + 0.14 * Math.Sqrt(diamMean) + 0.5;
	                        }
	                        else if (DevPar == "fHB")
	                        {
	                            tolBase = 0.07 * Math.Sqrt(diamMean) + 0.45 * Math.Sqrt(widthMean) + 3;
	                        }
	                        else if (DevPar == "FA")
	                        {
	                            tolBase = 3.2 * Math.Sqrt(moduleMean) + 0.22 * Math.Sqrt(diamMean) + 0.7;
	                        }
	                        else if (DevPar == "FB")
	                        {
	                            tolBase = 0.1 * Math.Sqrt(diamMean) + 0.63 * Math.Sqrt(widthMean) + 4.2;
	                        }
	                        else if (DevPar == "fp")
	                        {
	                            // With the band means from the examples above, fp gets 0.3·(4.58 +
	                            // 0.4·8.89) + 4 ≈ 6.44.
	                            tolBase = 0.3 * (moduleMean + 0.4 * Math.Sqrt(diamMean)) + 4;
	                        }
	                        else if (DevPar == "Fp")
	                        {
	                            tolBase = 0.3 * moduleMean + 1.25 * Math.Sqrt(diamMean) + 7;
	                        }
	                        else if (DevPar == "Fr")
	                        {
	                            // Fr has its own base formula and, below, its own rounding branch.
	                            tolBase = 0.24 * moduleMean + 1.0 * Math.Sqrt(diamMean) + 5.6;
	                        }

	                        if (QorT == "T")
	                        {
	                            // T accepts grades 0 to 12 here, where QualType 1 accepts 1 to 12.
	                            if (QNum < 0 || QNum > 12)
	                            {
	                                TolVal = 0;
	                                return;
	                            }
	                            // Each grade step multiplies by √2: grade 7 doubles the base and
	                            // grade 3 halves it. Example: an fp base of 6.44 at grade 7 gives
	                            // 12.88, which the ISO rounding turns into 13.
	                            tolRaw = tolBase * Math.Pow(2, 0.5 * (QNum - 5));
	                            roundUnit = "MM";
	                            // Fr uses the "FR" branch of GearRound. Every other item uses the
	                            // general "ISO" steps.
	                            if (DevPar == "Fr")
	                                roundUnit = "FR";
	                            GearRound(ref TolVal, tolRaw, "ISO", roundUnit);
	                            // Rounding comes before the 2.54 division, so on the "Y" path the
	                            // returned value is usually not on the rounding grid.
	                            if (in_ == "Y")
	                                TolVal /= 2.54;
	                            return;
	                        }
	                        else if (!(QorT == "Q"))
	                        {
	                            return;
	                        }
	                        else
	                        {
	                            // Q walks grades 0 to 12 and keeps the first whose rounded
	                            // tolerance is at least x. TolVal ends as that grade's tolerance,
	                            // or as grade 12's when QNum stays −1.
	                            QNum = -1;
	                            TolVal = 0;
	                            for (jj = 0; jj <= 12; jj++)
	                            {
	                                tolRaw = tolBase * Math.Pow(2, 0.5 * (jj - 5));
	                                roundUnit = "MM";
	                                if (DevPar == "Fr")
	                                    roundUnit = "FR";
	                                GearRound(ref TolVal, tolRaw, "ISO", roundUnit);
	                                // Comparison against the rounded value, so the grade found
	                                // here matches what T would return for it.
	                                if (TolVal >= x)
	                                {
	                                    QNum = jj;
	                                    return;
	                                }
	                            }
	                            return;
	                        }
	                }
	            }
	        }
	    }

		/// <summary>
		/// Rounds inval to a grid set by typ, Unit and the size of the value, and writes the result
		/// to outval. "AGMA" with a Unit other than "MM" or "IN", or a typ other than "AGMA" or
		/// "ISO", passes the value through unchanged. inval is passed by value, so the same
		/// variable may also be given as outval.
		/// </summary>
		public static void GearRound(ref double outval, double inval,string typ, string Unit)
		{
			double tmp = inval;
			// The "AGMA" steps mostly round up. A small constant is added before truncating, so a
			// value just past a grid step moves to the next step.
			if (typ == "AGMA" && Unit == "MM")
			{
				if (tmp <= 1.0)
				{
					// Up to 1: adding 0.099999 then truncating to tenths rounds up to the next
					// tenth. 0.53 gives 6.29999 tenths, truncated to 0.6, while 0.5 stays 0.5.
					tmp = (int)((tmp + .099999) * 10)/10.0;
				}
				else if (tmp <= 10.0)
				{
					// Up to 10: add 0.07, then truncate to tenths. 3.14 gives 3.2, and 3.12 gives
					// 3.1.
					tmp = (int)((tmp + .07) * 10)/10.0;
				}
				else if (tmp <= 100.0)
				{
					// Up to 100: add 0.7, then truncate to whole units. 42.4 gives 43, and 42.2
					// gives 42.
					tmp = (int)(tmp + .7);
				}
				else
				{
					// Above 100: add 7, then truncate to tens. 123 gives 130, and 122 gives 120.
					tmp = (int)((tmp + 7)/10)*10;
				}
			}
			else if (typ == "AGMA" && Unit == "IN")
			{
				// Any value up to 0.4 is raised to 0.4, so 0.4 is the smallest result on this
				// path.
				if (tmp <= .4)
				{
					tmp = .4;
				}
				else if (tmp <= 10)
				{
					// From 0.4 to 10: add 0.07 and truncate to tenths, as on the "MM" path.
					tmp = (int)((tmp + .07) * 10)/10.0;
				}
				else if (tmp <= 100)
				{
					// Up to 100: add 0.7 and truncate to whole units; above 100, add 7 and
					// truncate to tens.
					tmp = (int)(tmp + .7);
				}
				else
				{
					tmp = (int)((tmp+7)/10)*10;
				}
			}
			else if (typ == "ISO" && Unit == "FR")
			{
				// Fr above 10 rounds to the nearest whole number, halves up. Up to 10 it truncates
				// down to a multiple of 0.5: 7.3 gives 7.0, and 7.6 gives 7.5.
				if (tmp > 10)
				{
					tmp = (int)(tmp+.5);
				}
				else
				{
					tmp = .5*(int)(2*tmp);
				}
			}
			else if (typ == "ISO")
			{
				// Above 10: nearest whole number, halves up; 12.88 gives 13.
				if (tmp > 10)
				{
					tmp = (int)(tmp + .5);
				}
				else if (tmp > 5)
				{
					// From 5 to 10: truncate down to a multiple of 0.5; 6.44 gives 6.0.
					tmp = (.5*(int)(2*tmp));
				}
				else
				{
					// Up to 5: truncate down to tenths; 4.37 gives 4.3.
					tmp = .1*(int)(10*tmp);
				}
			}
			// outval is assigned once, at the end, after every branch has worked on the local
			// copy.
			outval = tmp;
		}
	}
}
