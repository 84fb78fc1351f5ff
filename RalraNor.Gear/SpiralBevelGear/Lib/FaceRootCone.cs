/*
 * Holds the settings and collected points for measuring the face and root cones of a bevel gear.
 * These are a reference to the basic parameters, several flags, a tooth number list, a tooth
 * height, clearance distances, upper and lower points and measured data. The one piece of logic
 * spreads a given number of tooth numbers evenly over a total; the public lower-case method only
 * forwards to it.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;
	
	//·³µ×Ô²ÎÊý
	[Serializable]
	public class FaceRootCone
	{
		public BasicParam BasicParams;
		private bool ismoveorigin;

		public FaceRootCone(BasicParam basicParams)
		{
			BasicParams = basicParams;
		}

		private bool probeTwoPointsManually = true;
		public bool ProbeTwoPointsManually
		{
			get { return probeTwoPointsManually; }
			set { probeTwoPointsManually = value; }
		}

		private bool isface = true;
		public bool Isface
		{
			get { return isface; }
			set { isface = value; }
		}
		public bool Ismoveorigin
		{
			get
			{
				return ismoveorigin;
			}
			set
			{
				ismoveorigin = value;
			}
		}

		private int[] teethNumbers = new int[] {1, 11, 22, 32};
		public int[] TeethNumbers
		{
			get { return teethNumbers; }
			set { teethNumbers = value; }
		}

		public int[] calculateToothNumbers(int tolTeethNum, int devTeethNum)
		{
			return CalculateToothNumbers(tolTeethNum, devTeethNum);
		}

		/// <summary>
		/// Overwrites TeethNumbers and returns that same array, so each call replaces the tooth
		/// list used afterwards. Entry n is 1 + total/count*n, rounded by Math.Round's default
		/// round-half-to-even. For example, total 42 and count 4 give 1, 11.5, 22 and 32.5, which
		/// become {1, 12, 22, 32}. A count of 0 yields an empty array, and a negative count throws.
		/// </summary>
		private int[] CalculateToothNumbers (int tolTeethNum, int devTeethNum)
		{
			TeethNumbers = new int[devTeethNum];
			for (int i=0; i<devTeethNum; i++)
			{
				TeethNumbers[i] = Convert.ToInt32 (Math.Round (Convert.ToDouble (1.0+Convert.ToDouble(tolTeethNum)/Convert.ToDouble(devTeethNum)*i)));
			}
			return TeethNumbers;
		}

		private double toothHeight = 20.0;
		public double ToothHeight
		{
			get { return toothHeight; }
			set { toothHeight = value; }
		}

		private int tolTeethNums = 4;
		public int TolTeethNums
		{
			get { return tolTeethNums; }
			set { tolTeethNums = value; }
		}

		//¾àÀëFRerp.distFRConeApexEnd, RpRightQact, FrQact
		private double distFRConeToPitchConeApex;
		public double DistFRConeApexToPitchConeApex
		{
			get { return distFRConeToPitchConeApex; }
			set { distFRConeToPitchConeApex = value; }
		}

		private double clearanceDistFromFRCone = 3.0;//root cone start
		public double ClearanceDistFromFRCone
		{
			get { return clearanceDistFromFRCone; }
			set { clearanceDistFromFRCone = value; }
		}

		private double clearanceDistInZCoord = 20.0;//root cone end
		public double ClearanceDistInZCoord
		{
			get { return clearanceDistInZCoord; }
			set { clearanceDistInZCoord = value; }
		}

		private DrarenoBevelPoint upperPoint = new DrarenoBevelPoint();
		public DrarenoBevelPoint UpperPoint
		{
			get { return upperPoint; }
			set { upperPoint = value; }
		}

		private DrarenoBevelPoint lowerPoint = new DrarenoBevelPoint();
		public DrarenoBevelPoint LowerPoint
		{
			get { return lowerPoint; }
			set { lowerPoint = value; }
		}

		private ArrayList measuredData = new ArrayList(); // ÔÚrotate×ø±êÏµ, ÁÙÊ±Æ×
		public ArrayList MeasuredData
		{
			get { return measuredData; }
			set { measuredData = value; }
		}
	}
}
