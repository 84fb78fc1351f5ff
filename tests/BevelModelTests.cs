using System;
using RalraNor.Gear.SpiralBevelGear.DrarenoServer;
using RalraNor.Gear.SpiralBevelGear.Lib;
using Xunit;

namespace Gear.Tests
{
	public class BevelModelTests
	{
		const int Teeth = 20;

		static DrarenoBevelPoint Point(double r, double z, double angleDeg, bool convex, int row, int col)
		{
			double a = angleDeg * Math.PI / 180, s = convex ? 1 : -1;
			return new DrarenoBevelPoint(r * Math.Cos(a), r * Math.Sin(a), z, -s * Math.Sin(a), s * Math.Cos(a), 0, row, col,
				PointType.Topography, convex ? FlankMode.Convex : FlankMode.Concave, 0);
		}

		static PointsMatrix MasterGrid()
		{
			PointsMatrix m = new PointsMatrix(0, 9, 5, 9, 5);
			for (int r = 0; r < 9; r++)
				for (int c = 0; c < 5; c++)
				{
					m.ConvexPoints[r, c] = Point(40 + 5 * c, 2 * r, 3.0 + 0.1 * r, true, r, c);
					m.ConcavePoints[r, c] = Point(40 + 5 * c, 2 * r, -3.0 - 0.1 * r, false, r, c);
				}
			return m;
		}

		static DrarenoBevelPoint Along(DrarenoBevelPoint p, double d)
		{
			return new DrarenoBevelPoint(p.X + d * p.I, p.Y + d * p.J, p.Z + d * p.K, p.I, p.J, p.K, p.Row, p.Col, p.Type, p.Orientation, p.ToothNo);
		}

		static BevelGear Gear()
		{
			BevelGear gear = new BevelGear("ring");
			gear.BasicParams.ToothNum = Teeth;
			gear.BasicParams.NormModule = 5;
			gear.BasicParams.IsConvexOnRightSide = true;
			gear.BasicParams.EvalStandard = EvaluationStandards.AGMA2009;
			gear.BasicParams.QualityNumber = 7;
			gear.MasterFlk.NominalPointsMatrix = MasterGrid();
			return gear;
		}

		/// <summary>Measures teeth 1, 6, 11 (16 has no data), tooth 6 off by 10 um at one convex point,
		/// and the pitch of every tooth with tooth 5's convex flank 20 um off.</summary>
		static Analysis Measured()
		{
			Measure mes = new Measure(Gear());
			Topograph topo = mes.measFeatures.featTopograph;
			topo.TeethNumbers = new[] { 1, 6, 11, 16 };
			topo.Flank = FlankMode.Both;
			topo.EvalParams.Tolerance.totalDeviationCV = 0.008;
			PointsMatrix master = MasterGrid();
			foreach (int t in new[] { 1, 6, 11 })
			{
				PointsMatrix pm = new PointsMatrix(t, 9, 5, 9, 5);
				for (int r = 0; r < 9; r++)
					for (int c = 0; c < 5; c++)
					{
						pm.ConvexPoints[r, c] = GearMath.RotatePoint(master.ConvexPoints[r, c], (t - 1) * 18.0);
						pm.ConcavePoints[r, c] = GearMath.RotatePoint(master.ConcavePoints[r, c], (t - 1) * 18.0);
					}
				if (t == 6) pm.ConvexPoints[1, 3] = Along(pm.ConvexPoints[1, 3], 0.01);
				topo.MeasuredData.Add(pm);
			}
			Pitch pitch = mes.measFeatures.featPitch;
			for (int t = 1; t <= Teeth; t++)
			{
				PointsMatrix pm = new PointsMatrix(t, 1, 1, 1, 1);
				pm.ConvexPoints[0, 0] = GearMath.RotatePoint(master.ConvexPoints[4, 2], (t - 1) * 18.0);
				pm.ConcavePoints[0, 0] = GearMath.RotatePoint(master.ConcavePoints[4, 2], (t - 1) * 18.0);
				if (t == 5) pm.ConvexPoints[0, 0] = Along(pm.ConvexPoints[0, 0], 0.02);
				pitch.MeasuredData.Add(pm);
			}
			Analysis eva = new Analysis(mes);
			eva.IsTopographyNeeded = true;
			eva.IsPitchNeeded = true;
			eva.CalcDev();
			return eva;
		}

		[Fact]
		public void CalcDevPutsTheSpikeAndThePitchErrorOnTheDeviatingTooth()
		{
			Analysis eva = Measured();
			TopographyDevInfo topo = eva.bvMeasure.measFeatures.featTopograph.DeviationData;
			// convex on the right side: the left grid of the report is the convex flank
			Assert.Equal(0.0, topo.DevTol[0, 4, 0], 6);        // tooth 1
			Assert.Equal(0.010, topo.DevTol[1, 4, 0], 4);      // tooth 6
			Assert.Equal(0.008, topo.DevTol[1, 4, 1], 6);      // its tolerance
			Assert.Equal(0.0, topo.DevTol[1, 13, 0], 6);       // concave flank untouched
			// tooth 16 has no data: the average tooth is taken over the three measured ones
			Assert.Equal(0.010 / 3, topo.DevTol[4, 4, 0], 4);

			PitchDevInfo pitch = eva.bvMeasure.measFeatures.featPitch.DeviationData;
			Assert.Equal(0.020, pitch.fpRight, 4);
			Assert.Equal(0.020, pitch.FpRight, 4);
			Assert.Equal(0.040, pitch.fuRight, 4);
			Assert.Equal(8, pitch.fpRightQact);
			Assert.Equal(0.0, pitch.fpLeft, 6);
			Assert.Equal(Teeth, pitch.devfpi.Count);
		}

		[Fact]
		public void QualityNumberChangesExactlyPastTheClassTolerance()
		{
			// the pitch tolerance button: grade 7 in, tolerance in mm out; a measured value in, its grade out
			DrarenoBevelQualityNumber q = new DrarenoBevelQualityNumber();
			int grade = 7;
			double tol7 = 0, tol = 0;
			q.GearBVTolQua(ref grade, ref tol7, 0, "T", "fp", 0.0, 100, 5, 0, "N");
			Assert.True(tol7 > 0);
			q.GearBVTolQua(ref grade, ref tol, 0, "T", "fp", tol7, 100, 5, 0, "N");
			Assert.Equal(7, grade);
			q.GearBVTolQua(ref grade, ref tol, 0, "T", "fp", tol7 + 1e-9, 100, 5, 0, "N");
			Assert.Equal(8, grade);

			// the cylindrical gear's AGMA pitch tolerance in mm serves grade 7 as the inch path
			// and the grade search do: 20 um is grade 7, whose tolerance holds it
			double fp7 = 0;
			GearMath.GearTols(0, "Q", "fp", ref grade, ref fp7, 20, 2, 0, 62, 20, 31, 1, 0, 0, 0);
			Assert.Equal(7, grade);
			GearMath.GearTols(0, "T", "fp", ref grade, ref fp7, 0, 2, 0, 62, 20, 31, 1, 0, 0, 0);
			Assert.Equal(25, fp7);

			// DIN cumulative pitch tolerance rises with the grade: module 12, diameter 2000
			double Fp9 = 0;
			grade = 9;
			GearMath.GearTols(1, "T", "Fp", ref grade, ref Fp9, 0, 12, 0, 2000, 20, 31, 1, 0, 0, 0);
			Assert.Equal(180, Fp9);
			GearMath.GearTols(1, "Q", "Fp", ref grade, ref Fp9, 150, 12, 0, 2000, 20, 31, 1, 0, 0, 0);
			Assert.Equal(9, grade);
		}
	}
}
