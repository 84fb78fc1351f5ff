/*
 * Represents one bevel gear measurement point: a position (x, y, z), a direction (i, j, k), its
 * row and column in a measuring grid, a point type, a flank, a tooth number, a tip diameter and
 * the probe tip assigned to it. CalcBestTip is the only behaviour. It turns the point through
 * GearMath.RotatePoint by plus or minus 180/toothNum. It then takes, from a list of tips, the tip
 * whose XY-plane direction is closest to the turned point's position vector.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;

	//ÖáÏòÍ¼ÐιâÛ¿¹âÔó²âµãºÏÁ¢Ôó²âµã¡°Ð¡±àÂë¡±Ò»Ìå°// ÓÒÊÖ×ø±êϵ

	[Serializable]
	public class DrarenoBevelPoint
	{
		private double x;
		public double X
		{
			get { return x; }
			set { x = value; }
		}

		private double y;
		public double Y
		{
			get { return y; }
			set { y = value; }
		}

		private double z;
		public double Z
		{
			get { return z; }
			set { z = value; }
		}

		private double i;
		public double I
		{
			get { return i; }
			set { i = value; }
		}

		private double j;
		public double J
		{
			get { return j; }
			set { j = value; }
		}

		private double k;
		public double K
		{
			get { return k; }
			set { k = value; }
		}

		//ÐеÄË÷ÒýºÅ
		private int row;
		public int Col
		{ 
			get { return col; }
			set { col = value; }
		}

		//ÁеÄË÷ÒýºÅ
		private int col;
		public int Row
		{ 
			get { return row; }
			set { row = value; }
		}

		//¹âÛú㻹ÊÇÔó²âµã
		private PointType pTag;
		public PointType Type
		{
			get { return pTag; }
			set { pTag = value; }
		}

		//Äڲ໹ÊÇÍâ²àÁ÷Ãæ
		private FlankMode oTag;
		public FlankMode Orientation
		{
			get { return oTag; }
			set { oTag = value; }
		}

		//ÓóݱàºÅ
		private int toothNo;
		public int ToothNo
		{
			get { return toothNo; }
			set { toothNo = value; }
		}

		private double tipDiam;
		public double TipDiam
		{
			get { return tipDiam; }
			set { tipDiam = value; }
		}

		//×îÏñ¡··½Ê½¼ÆËã×îÇøò
		public ProbeTip Tip;

		public DrarenoBevelPoint()
		{
		}

		public DrarenoBevelPoint(double x, double y, double z, double i, double j, double k)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.i = i;
			this.j = j;
			this.k = k;
			this.toothNo = 0;
		}

		public DrarenoBevelPoint(double x, double y, double z, double i, double j, double k, double tipDiam)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.i = i;
			this.j = j;
			this.k = k;
			this.tipDiam = tipDiam;
			this.toothNo = 0;
		}

		public DrarenoBevelPoint(double x, double y, double z, double i, double j, double k, 
			int row, int col, PointType pTag, FlankMode oTag, int toothNo)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.i = i;
			this.j = j;
			this.k = k;
			this.row = row;
			this.col = col;
			this.toothNo = toothNo;
			this.pTag = pTag;
			this.oTag = oTag;
		}

		/// <summary>
		/// The turn direction follows isConvexOnRightSide: with 20 teeth, RotatePoint gets +9.0
		/// when the flag is true and -9.0 when it is false. The rotated position is normalized and
		/// compared, not the stored direction i, j, k.
		/// </summary>
		public void CalcBestTip(ArrayList tipList, int toothNum, bool isConvexOnRightSide)
		{
			DrarenoBevelPoint rotatedPoint = null;
			if (isConvexOnRightSide)
			{
				rotatedPoint = GearMath.RotatePoint(this, 180.0/toothNum);
			}
			else
			{
				rotatedPoint = GearMath.RotatePoint(this, -180.0/toothNum);
			}
			Vector normr = new Vector(rotatedPoint.x, rotatedPoint.y, rotatedPoint.z);
			normr.Normalize();

			ProbeTip curtip = null;
			// A start of 360 is above the 180 maximum of AngleBetween2D, so the first tip examined
			// becomes the initial choice unless its angle is NaN. The strict < keeps the earlier
			// tip when two angles tie.
			double minAngle = 360.0;
			double angle = 0.0;
			for (int i=1; i<tipList.Count; i++)
			{
				ProbeTip tempTip = (ProbeTip)tipList[i];
				angle = tempTip.AngleBetween2D(normr);
				angle = Math.Abs(angle);
				if (angle < minAngle) 
				{
					minAngle = angle;
					curtip = tempTip;
				}
			}
			// With fewer than two entries in tipList the loop does not run, and Tip becomes null.
			this.Tip = curtip;
		}
	}
}
