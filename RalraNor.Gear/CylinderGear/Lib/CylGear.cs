/*
 * Names a cylindrical gear and holds its basic parameters, saved through the same versioned-key
 * serialization as the measurement classes.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	// 圆柱齿轮类定义
	[Serializable]
	public class CylGear : ISerializable
	{
		// class internal schema version
		public int schema = 1;

		// save
		private string				cyName;
		private CYGBasicParam		basicParams = new CYGBasicParam();

		public CylGear()
		{
		}

		/// <summary>
		/// Only the name comes from the argument; the basic parameters keep their freshly created
		/// default instance.
		/// </summary>
		public CylGear(String name)
		{
			cyName = name;
		}

		/// <summary>
		/// Unlike the measurement classes, this writes the stored version into the schema field
		/// itself. A loaded object is therefore saved again with the version number it was loaded
		/// with, while every version-1 key is still written.
		/// </summary>
		public CylGear( SerializationInfo info, StreamingContext context)
		{
			schema = info.GetInt32( "CylGear.schema");

			// 1
			if( schema >= 1)
			{
				cyName			= info.GetString( "CylGear.cyName");
				basicParams		= (CYGBasicParam)info.GetValue( "CylGear.basicParams", typeof( CYGBasicParam));
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context)
		{
			info.AddValue( "CylGear.schema", schema);

			// 1
			info.AddValue( "CylGear.cyName", cyName);
			info.AddValue( "CylGear.basicParams", basicParams);
		}

		public String Name
		{
			get { return cyName; }
			set { cyName = value; }
		}

		//»ù±¾²ÎÊý
		public CYGBasicParam BasicParams
		{
			get
			{
				return basicParams;
			}
			set
			{
				basicParams = value;
			}
		}
	}
}
