/*
 * Holds settings for an alignment probing run as public fields, and pairs a feature ID with its
 * feature type. Neither class has behavior beyond setting initial values.
 */
using System;

namespace RalraNor.Gear
{
	/// <summary>
	/// Summary description for AlignParameter.
	/// </summary>
	public class AlignParameter
	{
    public double prehitDist;
    public double retractDist;
    public double moveSpeed;
    public double touchSpeed;
    public string alignId;
    public string alignName;
    public string probeName;
    public double probeRadius;
    public double ZOffset;
		public AlignParameter()
		{
      // Only the numeric fields get defaults here; the three string fields stay null until a
      // caller sets them.
      prehitDist = 3.0;
      retractDist = 3.0;
      moveSpeed = 20.0;
      touchSpeed = 1.0;
      probeRadius = 2.0;
      ZOffset = 0.0;
		}
	}

  public class FeatAlign
  {
    public RalraNor.Gear.SpiralBevelGear.Lib.FeatType Type;
    public string featureID;
    public FeatAlign() 
    {}
    public FeatAlign(string featureid, RalraNor.Gear.SpiralBevelGear.Lib.FeatType featType) 
    {
      this.featureID = featureid;
      this.Type =featType;
    }
  }
}
