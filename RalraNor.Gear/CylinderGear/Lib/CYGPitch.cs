/*
 * Holds the settings and the left and right flank point lists of one pitch measurement on a
 * cylindrical gear, along with its pitch and runout evaluation parameters. It uses the same
 * versioned-key scheme as the helix class: GetObjectData writes a schema number and the fields
 * under "CYGPitch." keys, and the deserialization constructor reads back the groups the stored
 * version carries. Only version 1 exists, so all saved fields form one group.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;
	using System.Collections;

	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	// 齿距
	[Serializable]
	public class CYGPitch: ISerializable
	{
		// class internal schema version
		public int schema = 1;

		// save
		private bool	measNow = true;		// 是否测量, 主要用于去掉不测的齿. only 1 present
		private double	measDiam;
		private double	measZCoord;
		private bool	isEvalParamsInited = false;
		public ArrayList			LeftPoints = new ArrayList();
		public ArrayList			RightPoints = new ArrayList();
		public CYGPitchRunoutEvalParams EvaParams = new CYGPitchRunoutEvalParams();

		public CYGPitch()
		{
		}

		/// <summary>
		/// The stored version goes into a local, so the schema field keeps its initializer. A
		/// stored version below 1 leaves every field at its initialized default.
		/// </summary>
		public CYGPitch( SerializationInfo info, StreamingContext context)
		{
			int iSchema = info.GetInt32( "CYGPitch.schema");

			// 1
			if( iSchema >= 1)
			{
				measNow			= info.GetBoolean( "CYGPitch.measNow");
				measDiam		= info.GetDouble( "CYGPitch.measDiam");
				measZCoord		= info.GetDouble( "CYGPitch.measZCoord");

				EvaParams		= (CYGPitchRunoutEvalParams)info.GetValue( "CYGPitch.EvaParams", typeof( CYGPitchRunoutEvalParams));
				LeftPoints		= (ArrayList)info.GetValue( "CYGPitch.LeftPoints", typeof( ArrayList));
				RightPoints		= (ArrayList)info.GetValue( "CYGPitch.RightPoints", typeof( ArrayList));
			}
		}

        //ÊÇ·ñÏÖÔÚ²âÁ¿
		public bool MeasureNow
		{ 
			get { return measNow; }
			set { measNow = value; }
		}
        //²âÁ¿Ô²Ö±¾¶
		public double MeasDiameter
		{ 
			get { return measDiam; }
			set { measDiam = value; }
		}

        //ÆðÊ¼Z×ø±ê
		public double MeasZCoord
		{ 
			get { return measZCoord; }
			set { measZCoord = value; }
		}
		public bool IsEvalParamsInited
		{
			get
			{
				return isEvalParamsInited;
			}
			set
			{
				isEvalParamsInited = value;
			}
		}

		/// <summary>
		/// Keep this key list in step with the constructor's reads. The point lists are saved as
		/// whole ArrayList objects, so their elements must themselves be serializable.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context)
		{
			info.AddValue( "CYGPitch.schema", schema);

			// 1
			info.AddValue( "CYGPitch.measNow", measNow);
			info.AddValue( "CYGPitch.measDiam", measDiam);
			info.AddValue( "CYGPitch.measZCoord", measZCoord);
			info.AddValue( "CYGPitch.EvaParams", EvaParams);
			info.AddValue( "CYGPitch.LeftPoints", LeftPoints);
			info.AddValue( "CYGPitch.RightPoints", RightPoints);
		}
	}
}
