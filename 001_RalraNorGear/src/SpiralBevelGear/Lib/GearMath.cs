namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	/// <summary>
	/// Vector helpers and angle factors shared by the gear screens (the same rules FormMeasure,
	/// Vector and AlignWizard used inline). Partial, so that the tolerance helpers of the
	/// cylindrical model can join it in the same namespace.
	/// </summary>
	public partial class GearMath
	{
		/// <summary>
		/// π/180 and its inverse 180/π.
		/// </summary>
		public static double DEG2RAD = 0.017453292519943295;
		public static double RAD2DEG = 57.29577951308232;

		/// <summary>
		/// Scales the first three components to unit length. A zero vector is left as it is.
		/// </summary>
		public static void Normalize(ref double[] vec)
		{
			double leng = Math.Sqrt(vec[0]*vec[0] + vec[1]*vec[1] + vec[2]*vec[2]);
			if (leng == 0.0)
				return;
			vec[0] = vec[0]/leng;
			vec[1] = vec[1]/leng;
			vec[2] = vec[2]/leng;
		}

		/// <summary>
		/// Replaces vec1 with the cross product vec1 x vec2. The result is not normalized.
		/// </summary>
		public static void Cross(ref double[] vec1, double[] vec2)
		{
			double i = vec1[1]*vec2[2] - vec1[2]*vec2[1];
			double j = vec1[2]*vec2[0] - vec1[0]*vec2[2];
			double k = vec1[0]*vec2[1] - vec1[1]*vec2[0];
			vec1[0] = i;
			vec1[1] = j;
			vec1[2] = k;
		}

		/// <summary>
		/// Returns a copy of the point turned about the Z axis by angle degrees (counter-clockwise
		/// seen from +Z). Position and direction are both turned; the other fields are copied.
		/// </summary>
		public static DrarenoBevelPoint RotatePoint(DrarenoBevelPoint point, double angle)
		{
			double rad = angle*DEG2RAD;
			double c = Math.Cos(rad);
			double s = Math.Sin(rad);
			DrarenoBevelPoint rotated = new DrarenoBevelPoint(
				point.X*c - point.Y*s, point.X*s + point.Y*c, point.Z,
				point.I*c - point.J*s, point.I*s + point.J*c, point.K,
				point.Row, point.Col, point.Type, point.Orientation, point.ToothNo);
			rotated.TipDiam = point.TipDiam;
			rotated.Tip = point.Tip;
			return rotated;
		}
	}
}
