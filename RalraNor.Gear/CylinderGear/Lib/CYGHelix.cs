/*
 * Stores the settings and results of one helix measurement on a cylindrical gear and saves them
 * through custom serialization under versioned keys. GetObjectData writes a schema number and then
 * every field under a "CYGHelix." key. The deserialization constructor reads the schema first,
 * then only the key groups that version carries. Streams from version 1 hold no tooth list, so
 * after loading it keeps its empty-string initializer. The remaining members are plain property
 * wrappers over the private fields.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;
	using System.Collections;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	// 斜齿参数
	[Serializable]
	public class CYGHelix: ISerializable
	{
		// class internal schema version
		public int schema = 2;

		// save
		private bool	measNow = true;			// 是否测量, 主要用于去掉不测的齿. only 1 present
		private int		numTeeth = 0;
		private string	strTeethList = "";		// 测量的齿列表, only 1
		private double	measStartZCoord;
		private double	measEndZCoord;
		private double	measDiam;
		private double	scanDensity = 2.0;		// mm/line
		private double	scanSpeed = 10;			// mm/s
		private bool	useAnalogProbe;			// 是否使用模拟探针
		private int		pointsNumber;
		public CYGHelixEvalParams	EvaParams = new CYGHelixEvalParams();
		public ArrayList			MeasuredData = new ArrayList();

		public CYGHelix()
		{
		}

		/// <summary>
		/// Field initializers run before this body, so any key group newer than the stored schema
		/// keeps its default value. A missing key inside a group that is read makes the info.Get
		/// call throw SerializationException. The version goes into a local, so the schema field
		/// stays 2 and a loaded object is saved again as version 2.
		/// </summary>
		public CYGHelix( SerializationInfo info, StreamingContext context)
		{
			int iSchema = info.GetInt32( "CYGHelix.schema");

			// 1
			if( iSchema >= 1)
			{
				measNow			= info.GetBoolean( "CYGHelix.measNow");
				numTeeth		= info.GetInt32( "CYGHelix.numTeeth");
				measStartZCoord	= info.GetDouble( "CYGHelix.measStartZCoord");
				measEndZCoord	= info.GetDouble( "CYGHelix.measEndZCoord");
				measDiam		= info.GetDouble( "CYGHelix.measDiam");
				scanDensity		= info.GetDouble( "CYGHelix.scanDensity");
				scanSpeed		= info.GetDouble( "CYGHelix.scanSpeed");
				useAnalogProbe	= info.GetBoolean( "CYGHelix.useAnalogProbe");
				pointsNumber	= info.GetInt32( "CYGHelix.pointsNumber");

				EvaParams		= (CYGHelixEvalParams)info.GetValue( "CYGHelix.EvaParams", typeof( CYGHelixEvalParams));
				MeasuredData	= (ArrayList)info.GetValue( "CYGHelix.MeasuredData", typeof( ArrayList));
			}
			// 2
			if( iSchema >= 2)
			{
				strTeethList	= info.GetString( "CYGHelix.strTeethList");
			}
		}

		/// <summary>
		/// The keys written here must match those read in the deserialization constructor. A new
		/// field needs a higher schema value, a new AddValue here and a matching read gated on that
		/// version. Under code access security the attribute demands serialization-formatter
		/// permission from callers.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context)
		{
			info.AddValue( "CYGHelix.schema", schema);

			// 1
			info.AddValue( "CYGHelix.measNow", measNow);
			info.AddValue( "CYGHelix.numTeeth", numTeeth);
			info.AddValue( "CYGHelix.measStartZCoord", measStartZCoord);
			info.AddValue( "CYGHelix.measEndZCoord", measEndZCoord);
			info.AddValue( "CYGHelix.measDiam", measDiam);
			info.AddValue( "CYGHelix.scanDensity", scanDensity);
			info.AddValue( "CYGHelix.scanSpeed", scanSpeed);
			info.AddValue( "CYGHelix.useAnalogProbe", useAnalogProbe);
			info.AddValue( "CYGHelix.pointsNumber", pointsNumber);

			info.AddValue( "CYGHelix.EvaParams", EvaParams);
			info.AddValue( "CYGHelix.MeasuredData", MeasuredData);

			// 2
			info.AddValue( "CYGHelix.strTeethList", strTeethList);
		}

		public int PointsNumber
		{
			get { return pointsNumber; }
			set { pointsNumber = value; }
		}
		//齿的数量
		public int TeethNumber
		{
			get { return numTeeth; }
			set { numTeeth = value; }
		}
		public double StartZCoord
		{
			get { return measStartZCoord; }
			set { measStartZCoord = value; }
		}
		public double EndZCoord
		{
			get { return measEndZCoord; }
			set { measEndZCoord = value; }
		}
		public double MeasDiameter
		{
			get { return measDiam; }
			set { measDiam = value; }
		}
		public double ScanDensity
		{
			get { return scanDensity; }
			set { scanDensity = value; }
		}
		public double ScanSpeed
		{
			get { return scanSpeed; }
			set { scanSpeed = value; }
		}
		public bool UseAnalogProbe
		{
			get { return useAnalogProbe; }
			set { useAnalogProbe = value; }
		}
		public bool MeasureNow
		{
			get { return measNow; }
			set { measNow = value; }
		}
		public string TeethList
		{
			get { return strTeethList; }
			set { strTeethList = value; }
		}
	}
}
