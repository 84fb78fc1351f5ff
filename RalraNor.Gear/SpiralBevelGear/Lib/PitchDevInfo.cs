/*
 * Plain containers for pitch and runout deviation results. PitchDevInfo keeps a per-tooth list or
 * array for each deviation kind, alongside left and right values that each have Qact, Tol and Qnom
 * companions. PitchDevData pairs a left and a right flank value with a tooth number.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;
	
	// ¹ØÓڼ䵼àÔ²×Ô¶¯»­Í¼Æ«²îÊý¾ÝÊý¾Ý½á¹¹
	
	[Serializable]
	public class PitchDevInfo
	{
		/// <summary>
		/// Unlike the lists, this array is not created here and stays null until something assigns
		/// it.
		/// </summary>
		public double[] devFr;
		public ArrayList devFpi = new ArrayList();
		public double FpLeft;
		public double FpLeftQact;
		public double FpLeftTol;
		public double FpLeftQnom;
		public double FpRight;
		public double FpRightQact;
		public double FpRightTol;
		public double FpRightQnom;
		/// <summary>
		/// C# names are case-sensitive, so devfpi and fpLeft are fields separate from devFpi and
		/// FpLeft above.
		/// </summary>
		public ArrayList devfpi = new ArrayList();
		public	double fpLeft;
		public double fpLeftQact;
		public double fpLeftTol;
		public double fpLeftQnom;
		public double fpRight;
		public double fpRightQact;
		public double fpRightTol;
		public double fpRightQnom;
		public ArrayList devfui = new ArrayList();
		public double fuLeft;
		public double fuLeftQact;
		public double fuLeftTol;
		public double fuLeftQnom;
		public double fuRight;
		public double fuRightQact;
		public double fuRightTol;
		public double fuRightQnom;
		public double RpLeft;
		public double RpLeftQact;
		public double RpLeftTol;
		public double RpLeftQnom;
		public double RpRight;
		public double RpRightQact;
		public double RpRightTol;
		public double RpRightQnom;
		public double Fr;
		public double FrQact;
		public double FrTol;
		public double FrQnom;
	}
	
	[Serializable]
	public class PitchDevData
	{
		public double leftFlank;
		public double rightFlank;
		public int toothNo;
		
		public PitchDevData()
		{
		}
		
		public PitchDevData(double leftFlank, double rightFlank, int toothNo)
		{
			this.leftFlank = leftFlank;
			this.rightFlank = rightFlank;
			this.toothNo = toothNo;
		}
	}
}
