/*
 * Holds global bevel gear settings: a tip assignment mode starting at AutoAlign, an angle A
 * starting at 90.0, and the active flank and tooth index rotation, which are left at their type
 * defaults.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	
	//¹âÛ¿ÅäÖòÎÊý
	[Serializable]
	public class GlobalConfiguration
	{
		private TipAssignmentType tipType = TipAssignmentType.AutoAlign;
		public TipAssignmentType TipType
		{
			get
			{
				return tipType;
			}
			set
			{
				tipType = value;
			}
		}

		private double angleA = 90.0;
		public double AngleA
		{
			get { return angleA; }
			set { angleA = value; }
		}

		private FlankMode activeFlank;
		public FlankMode ActiveFlank
		{
			get { return activeFlank; }
			set { activeFlank = value; }
		}

		private Rotation toothNoRotation;
		public Rotation ToothIndexRotation
		{
			get { return toothNoRotation; }
			set { toothNoRotation = value; }
		}
	}
}
