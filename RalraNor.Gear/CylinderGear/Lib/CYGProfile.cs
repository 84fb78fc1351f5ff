using System;
using System.Collections;
using System.Runtime.Serialization;

namespace RalraNor.Gear.CylinderGear.Lib
{
	//=
	/// <summary>CYGProfile is the measuring and evaluation results for cylinder gear profile.
	/// It holds measurment and evaluation datasets for future use.</summary>
	//=
	[Serializable()]
	public class CYGProfile : System.Runtime.Serialization.ISerializable
	{
		//=
		/// <summary>Holds the toal measured data.</summary>
		/// <remarks>Structure similar to Double Array[][][]:
		/// for each tooth there are two lists of measured points; the left and right flank.
		/// The left and right flank each contain a list of point arrays: (x,y,z,x,y,z,...)
		/// </remarks>
		public ArrayList	MeasuredData = new ArrayList();

		//=
		/// <summary>Holds the setting of measuring parameter.</summary>
		//=
		public CYGProfileEvalParams	EvaParams		= new CYGProfileEvalParams();

		#region Private members
		/// <summary>
		/// Version written with every save. Readers apply fields in stages: schema 1 fields and
		/// then schema 2 fields.
		/// </summary>
		public int		schema		= 2;

		int				numTeeth;
		/// <summary>
		/// Defaults to an empty string, so data saved under schema 1 restores with no teeth list
		/// rather than null.
		/// </summary>
		string			strTeethList	= "";
		double			measStartDiam;
		double			measEndDiam;
		double			measZCoord;
		/// <summary>
		/// These initializers apply only to new objects. A restore overwrites them with the stored
		/// values once the schema is 1 or higher.
		/// </summary>
		bool			measNow			= true;
		double			scanDensity		= 2.0;
		double			scanSpeed		= 10.0;
		bool			useAnalogProbe;
		int				pointsNumber;
		#endregion

		#region Constructor

		public CYGProfile()
		{
		}

		public CYGProfile(SerializationInfo info, StreamingContext context) 
		{
			// Reads the stored version, which shadows the field of the same name. The field itself
			// stays at 2 after a restore.
			int	schema;
			schema	= info.GetInt32("CYGProfile.schema");
			// A schema below 1 leaves all defaults in place, including an empty MeasuredData.
			if(schema >= 1) {
				measNow			= info.GetBoolean("CYGProfile.measNow");
				numTeeth		= info.GetInt32("CYGProfile.numTeeth");
				measStartDiam	= info.GetDouble("CYGProfile.measStartDiam");
				measEndDiam		= info.GetDouble("CYGProfile.measEndDiam");
				measZCoord		= info.GetDouble("CYGProfile.measZCoord");
				scanDensity		= info.GetDouble("CYGProfile.scanDensity");
				scanSpeed		= info.GetDouble("CYGProfile.scanSpeed");
				useAnalogProbe	= info.GetBoolean("CYGProfile.useAnalogProbe");
				pointsNumber	= info.GetInt32("CYGProfile.pointsNumber");
				EvaParams		= (CYGProfileEvalParams) info.GetValue("CYGProfile.EvaParams", typeof(CYGProfileEvalParams));
				
				// Can restore as null if a null list was saved. Code that reads it should allow
				// for that.
				MeasuredData	= (ArrayList)	info.GetValue("CYGProfile.MeasuredData", typeof(ArrayList));
			}
			// The teeth list exists only from schema 2 on. Older streams skip this read and keep
			// the empty default.
			if(schema >= 2) {
				strTeethList			= info.GetString("CYGProfile.strTeethList");
			}
		}

		#endregion

		#region Methods
			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Every field is always written, including strTeethList, so the output matches the
			// current schema version.
			info.AddValue("CYGProfile.schema",			schema);
			info.AddValue("CYGProfile.measNow",			measNow);
			info.AddValue("CYGProfile.numTeeth",		numTeeth);
			info.AddValue("CYGProfile.measStartDiam",	measStartDiam);
			info.AddValue("CYGProfile.measEndDiam",		measEndDiam);
			info.AddValue("CYGProfile.measZCoord",		measZCoord);
			info.AddValue("CYGProfile.scanDensity",		scanDensity);
			info.AddValue("CYGProfile.scanSpeed",		scanSpeed);
			info.AddValue("CYGProfile.useAnalogProbe",	useAnalogProbe);
			info.AddValue("CYGProfile.pointsNumber",	pointsNumber);
			info.AddValue("CYGProfile.EvaParams",		EvaParams);
			
			info.AddValue("CYGProfile.MeasuredData",	MeasuredData);
			info.AddValue("CYGProfile.strTeethList",	strTeethList);
		}
		#endregion

		#region Properties
		public int PointsNumber			{ get{ return pointsNumber; } set{ pointsNumber = value; } }
		public int TeethNumber			{ get{ return numTeeth; } set{ numTeeth = value; } }
		public string TeethList			{ get{ return strTeethList; } set{ strTeethList = value; } }
		public double StartDiameter		{ get{ return measStartDiam; } set{ measStartDiam = value; } }
		public double EndDiameter		{ get{ return measEndDiam; } set{ measEndDiam = value; } }
		public double ZCoordMeas		{ get{ return measZCoord; } set{ measZCoord = value; } }
		public bool MeasureNow			{ get{ return measNow; } set{ measNow = value; } }
		public double ScanDensity		{ get{ return scanDensity; } set{ scanDensity = value; } }
		public double ScanSpeed			{ get{ return scanSpeed; } set{ scanSpeed = value; } }
		public bool UseAnalogProbe		{ get{ return useAnalogProbe; } set { useAnalogProbe = value; } }
		#endregion
	}

	/// <summary>
	/// ToothPoints is the data structure that holds the measured points for one tooth.
	/// It holds for Right flank and Left flank in the form of ArrayList each.
	/// </summary>
	[Serializable()]
	public class ToothPoints
	{
		#region Private member variables
		public int			ToothIndex;
		public ArrayList	LeftPoints	= new ArrayList();
		public ArrayList	RightPoints	= new ArrayList();

		#endregion
	}
}
