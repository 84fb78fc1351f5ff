using System;

using System.Runtime.Serialization.Formatters.Binary;

namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	//=============================================================
	/// <summary> Declaration of member variables and properties of BasicParam class. </summary>
	//=
	[Serializable()]
	public class BasicParam
	{
		#region Declaration of member variables

		// Private members.
		int					toothNum;
		/// <summary>
		/// The remarks on the properties give intended ranges, but none of the setters enforce
		/// them. Any validation has to happen in the caller.
		/// </summary>
		double				normModule;
		double				meanSpiralAngle;
		double				toothWidth;
		/// <summary>
		/// Only the unit has a non-zero default (mm). The other numeric fields start at 0 and the
		/// enums start at their first member.
		/// </summary>
		BevelUnit			bvUnit				= BevelUnit.mm;
		double				outerPitchConeDist;

		GearOrientation		gearOrientation;	// Internal or External.
		SpiralBevelType		gearType;			// Gear or Pinion.

		// Public members.
		public ThickDef		ToothThickness;
		/// <summary>
		/// The cone definitions are structs, so these initializers only produce zeroed values. The
		/// fields would be usable without them as well.
		/// </summary>
		public ConeDef		ConePitch			= new ConeDef();
		public ConeDef		ConeFace			= new ConeDef();
		public ConeDef		ConeRoot			= new ConeDef();
		double				mountDistance;
		double				diffAngle;

		// Additional parameters for system evaluation and gear cutting simulation control.
		double				correctionValue;
		bool				isConvexOnRightSide;
		/// <summary>
		/// With no initializer this starts at the first member, AGMA_2009.
		/// </summary>
		EvaluationStandards	evaStandards;

		#endregion

		#region Properties
		/// <summary>Gets or sets the number of teeth of gear.</summary>
		/// <remarks>
		///		Specify number of teeth between 6 and 200.
		/// </remarks>
		/// <example>int toothNum = BasicParam.ToothNum;</example>
		public int				ToothNum
		{
			get{ return toothNum; }
			// The setter stores the value as given and does not enforce the 6 to 200 range stated
			// in the remarks.
			set{ toothNum = value; }
		}
			
		/// <summary>Gets or sets the normal module of gear.</summary>
		/// <remarks>
		///		Specify normal module of gear between 0.005 and 25.400.
		/// </remarks>
		/// <example>double normModuel = BasicParam.NormModule;</example>
		public double			NormModule
		{
			get{ return normModule; }
			set{ normModule = value; }
		}

		/// <summary>Gets or sets the mean spiral argle of gear.</summary>
		/// <remarks>
		///		Specify mean spiral argle of gear between 0.0 and 89.0 degree.
		/// </remarks>
		/// <example>double meanSpiralAgle = BasicParam.MeanSpiralAngle;</example>
		public double			MeanSpiralAngle	
		{
			get{ return meanSpiralAngle; }
			set{ meanSpiralAngle = value; }
		}

		/// <summary>Gets or sets the tooth width of gear.</summary>
		/// <remarks>
		///		Specify tooth width of gear between 0.0 and 25.4 inch, or between 0.0 and 200.0mm.
		///		
		/// </remarks>
		/// <example>double toothWidth = BasicParam.ToothWidth;</example>
		public double			ToothWidth		
		{
			get{ return toothWidth; }
			set{ toothWidth = value; }
		}

		/// <summary>Gets or sets the physical unit of gear.</summary>
		/// <remarks>
		///		Perty of Unit defines the physical unit of gear. 
		/// </remarks>
		/// <example>BevelUnit bvUnit = BasicParam.Unit;</example>
		public BevelUnit		Unit			
		{
			get{ return bvUnit; }
			// Changing the unit converts none of the stored lengths. Dimensions already set keep
			// their numbers under the new unit.
			set{ bvUnit = value; }
		}

		/// <summary>Gets or sets the outer pitch cone distance of gear.</summary>
		/// <remarks>
		///		Specify outer pitch cone distance of gear between 0.008 and 50.800.
		///		This property returns the distance of the apex of pitch cone distance for measured gear.
		/// </remarks>
		/// <example>double opconeDist = BasicParam.OuterPitchConeDist;</example>
		public double			OuterPitchConeDist	
		{
			get{ return outerPitchConeDist; }
			set{ outerPitchConeDist = value; }
		}
			
		/// <summary>Specify the orientation of gear to be measured.</summary>
		/// <remarks>
		///		Specify the orientation of gear. Internal or External gear.
		/// </remarks>
		/// <example>GearOrientation gearOrientation = BasicParam.Orientation;</example>
		public GearOrientation	Orientation		
		{
			get{ return gearOrientation; }
			set{ gearOrientation = value; }
		}

		/// <summary>Gets or sets the Gear type to indicate that the gear is pinion or wheel.</summary>
		/// <remarks>
		///		Specify the kind of spiral bevel gear to be measured.
		///		Gear or Pinion
		/// </remarks>
		/// <example>GearType gearType = BasicParam.GearType;</example>
		public SpiralBevelType	GearType		
		{
			get{ return gearType; }
			set{ gearType = value; }
		}

		/// <summary>Gets or sets the mounting distance of gear to be measured.</summary>
		/// <remarks>
		///		Specify the mounting distance of gear.
		/// </remarks>
		/// <example> BasicParam.MountingDist = 1.50; </example>
		public double			MountingDist	
		{
			get{ return mountDistance; }
			set{ mountDistance = value; }
		}

		/// <summary>Gets or sets the difference angle of gear to be measured.</summary>
		/// <remarks>
		///		Specify the difference angle or offset angle of gear.
		/// </remarks>
		/// <example> BasicParam.DofferenceAngle = 15.00; </example>
		public double			DifferenceAngle	
		{
			get{ return diffAngle; }
			set{ diffAngle = value; }
		}

		/// <summary>Gets or sets the correction value of gear measuring points.</summary>
		/// <remarks>
		///		Specify the correction value of gear.
		/// </remarks>
		/// <example> BasicParam.CorrectionValue = 0.001; </example>
		public double			CorrectionValue	
		{
			get{ return correctionValue; }
			set{ correctionValue = value; }
		}

		/// <summary>Gets or sets whether the right flank is the convex side.</summary>
		/// <remarks>
		///		If set true, right flank is convex side, and vice versa.
		/// </remarks>
		/// <example> BasicParam.IsConvexOnRightSide = true; </example>
		public bool IsConvexOnRightSide
		{
			get{ return isConvexOnRightSide; }
			set{ isConvexOnRightSide = value; }
		}

		/// <summary>Gets or sets the current evaluation standard.</summary>
		/// <remarks>
		///		Can specify three standards, AGMA 2009_A?, AGMA 390.03A or DIN 3965.
		/// </remarks>
		/// <example> BasicParam.EvalStandard = EvaluationStandards.AGMA_390_03A; </example>
		public EvaluationStandards EvalStandard
		{
			get{ return evaStandards; }
			set{ evaStandards = value; }
		}

		//=
		// Quality number
		//=
		int		qualityNumber		= 6;

		/// <summary>Gets or sets the quality number of gear.</summary>
		/// <remarks>
		///		Specify quality number to be evaluated according to gear AGMA standards.
		/// </remarks>
		/// <example> BasicParam.QualityNumber = 6; </example>
		public int				QualityNumber 
		{
			get{ return qualityNumber; }
			set{ qualityNumber = value; }
		}
		#endregion
	}
}
