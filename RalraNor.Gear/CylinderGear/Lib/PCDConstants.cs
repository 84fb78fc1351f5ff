namespace RalraNor.Gear.CylinderGear.Lib
{
	/// <summary>
	/// Field codes of a best-fit circle command, passed to Command.PutText and
	/// Command.SetToggleString when the tip and root circles are put in the part program. Each
	/// field of the command has its own code.
	/// </summary>
	public sealed class PCDConstants
	{
		private PCDConstants()
		{
		}

		public const int FEATURE_BF_CIR_X_CENTER_NOMINAL				= 3001;
		public const int FEATURE_BF_CIR_Y_CENTER_NOMINAL				= 3002;
		public const int FEATURE_BF_CIR_Z_CENTER_NOMINAL				= 3003;
		public const int FEATURE_BF_CIR_DETAIL_CENTER_X					= 3004;
		public const int FEATURE_BF_CIR_DETAIL_CENTER_Y					= 3005;
		public const int FEATURE_BF_CIR_DETAIL_CENTER_Z					= 3006;
		public const int FEATURE_BF_CIR_DETAIL_DIAMETER_NOMINAL			= 3007;
		public const int FEATURE_BF_CIR_DETAIL_MEASURED_RESULT0			= 3008;
		public const int FEATURE_BF_CIR_DETAIL_ANGULAR_STATE			= 3009;
		public const int FEATURE_BF_CIR_DETAIL_PLANE_ROTATION_STATE		= 3010;
		public const int FEATURE_BF_CIR_DETAIL_BALL_DIAMETER			= 3011;
		public const int FEATURE_BF_CIR_METHOD_POINTS_PERCENT			= 3012;
	}
}
