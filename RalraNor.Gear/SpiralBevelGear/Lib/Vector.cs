/*
 * Three-component vector with normalization, dot and cross products, and a signed angle measured
 * in the XY plane. ProbeTip extends it with a name and a diameter, so probe tips can be compared
 * by direction.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	//ÓҼü×ø±êϵÏ£¬Ô²×¶Ãæ·¨Ïò»òÉ趨µÄ²âÍ·¹ì¼£·½Ïò
	[Serializable]
	public class Vector
	{
		private double i;
		private double j;
		private double k;

		public Vector()
		{
		}

		public Vector(double ii, double jj, double kk)
		{
			i = ii;
			j = jj;
			k = kk;
		}

		/// <summary>
		/// A zero-length vector divides by zero and leaves NaN components.
		/// </summary>
		public void Normalize()
		{
			double leng = Math.Sqrt(i*i+j*j+k*k);
			i = i/leng;
			j = j/leng;
			k = k/leng;
		}

		public double Length
		{
			get
			{
				double length = Math.Sqrt(i*i+j*j+k*k);
				return length;
			}
		}

		//Á½Ïòµã»ý
		public static double Dot(Vector vec1, Vector vec2)
		{
			return vec1.I*vec2.I + vec1.J*vec2.J + vec1.K*vec2.K;
		}

		//Á½Ïò²æ»ý
		public static Vector Cross(Vector vec1, Vector vec2)
		{
			// The result is normalized. Parallel inputs give a zero product and therefore NaN
			// components.
			Vector normal = new Vector();
			normal.I = vec1.J*vec2.K - vec1.K*vec2.J;
			normal.J = vec1.K*vec2.I - vec1.I*vec2.K;
			normal.K = vec1.I*vec2.J - vec1.J*vec2.I;
			normal.Normalize();
			return normal;
		}

		//½«Èý¼ü×ø±ê×ª»»µ½¶þ¼ü×ø±ê
		public void ConvertTo2D()
		{
			// Projects onto the XY plane by zeroing k and then normalizing, so (3, 4, 5) becomes
			// (0.6, 0.8, 0). A vector almost along Z instead gets k = 1, which keeps its length
			// nonzero.
			if (Math.Abs(i)<0.0001 && Math.Abs(j)<0.0001)
			{
				k = 1;
			}
			else
			{
				k = 0;
			}
			Normalize();
		}

		//·½ÏòÄæʱÕë¼Ð½Ç
		public double AngleBetween2D(Vector vec)
		{
			// Both vectors are copied before projection, so neither this vector nor the argument
			// changes. The clamp stops rounding past ±1 from making Acos return NaN. The sign
			// comes from the z of argument × this: an argument of (1, 0) with this at (0, 1) gives
			// +90, and the swapped pair gives -90.
			Vector vec1 = new Vector(i, j, k);
			vec1.ConvertTo2D();
			vec = new Vector(vec.I, vec.J, vec.K);
			vec.ConvertTo2D();
			double i1 = vec.I;
			double j1 = vec.J;
			double i2 = vec1.i;
			double j2 = vec1.J;
			double dot = i1*i2 + j1*j2;
			double angle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dot)));
			if ((i1*j2-i2*j1)<0)
				return -angle*180/Math.PI;
			else
				return angle*180/Math.PI;
		}

		public double I //Ö¸ÏòÖáÏòÔ²ÐÄ£¨X£©--ÓÐʱ³ÆΪÖáÏò¾àÀ룻
		{
			get { return i; }
			set { i = value; }
		}
		public double J //Ö¸ÏòÖáÏòÔ²ÐÄ£¨Y£©
		{
			get { return j; }
			set { j = value; }
		}
		public double K //Ö¸ÏòÖáÏòÔ²ÐÄ£¨Z£©--Ò²³ÆΪ »Ø ³Ìµ¶ ¾à Àë²Ê
		{
			get { return k; }
			set { k = value; }
		}
	}

	//Ï°Ä£ÐÍ
	[Serializable]
	public class ProbeTip : Vector
	{
		private string name;
		private double diam;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public double Diameter
		{
			get { return diam; }
			set { diam = value; }
		}

		public ProbeTip()
		{
		}

		public ProbeTip(string name, double i, double j, double k, double diam) : base(i, j, k)
		{
			this.name = name;
			this.diam = diam;
		}
	}
}
