/*
 * Groups pitch, profile, helix and tip/root results into one feature set and serializes it by hand
 * through ISerializable. GetObjectData writes a schema number and then the four objects under
 * fixed keys. The deserialization constructor reads that number back and restores the objects only
 * when it is at least 1, so the key strings on both sides must match exactly.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalraNor.Gear.CylinderGear.Lib
{
	//
	//	CYGMeasFeature:	Cylinder Gear Measurment Feature
	//
	[Serializable()]
	public class CYGMeasFeature : System.Runtime.Serialization.ISerializable
	{
		public CYGPitch		featPitch		= new CYGPitch();
		public CYGProfile	featProfile		= new CYGProfile();
		public CYGHelix		featHelix		= new CYGHelix();
		public CYGTipRoot	featTipRoot		= new CYGTipRoot();

		#region Constructor
		public CYGMeasFeature()
		{
		}

		public CYGMeasFeature(SerializationInfo info, StreamingContext context) 
		{
			int schema;
			schema = info.GetInt32("CYGMeasFeature.schema");
			// Below schema 1 the four fields keep the new objects from their initializers, which
			// run before this constructor body.
			if(schema >= 1) {
				featPitch	= (CYGPitch)	info.GetValue("CYGMeasFeature.featPitch", typeof(CYGPitch));
				featProfile	= (CYGProfile)	info.GetValue("CYGMeasFeature.featProfile", typeof(CYGProfile));
				featHelix	= (CYGHelix)	info.GetValue("CYGMeasFeature.featHelix", typeof(CYGHelix));
				featTipRoot	= (CYGTipRoot)	info.GetValue("CYGMeasFeature.featTipRoot", typeof(CYGTipRoot));
			}
		}

		/// <summary>
		/// GetObjectData stores this value as the schema number.
		/// </summary>
		public static int schema = 1;

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("CYGMeasFeature.schema", schema);
			info.AddValue("CYGMeasFeature.featPitch", featPitch);
			info.AddValue("CYGMeasFeature.featProfile", featProfile);
			info.AddValue("CYGMeasFeature.featHelix", featHelix);
			info.AddValue("CYGMeasFeature.featTipRoot", featTipRoot);
		}
		#endregion
	}
}
