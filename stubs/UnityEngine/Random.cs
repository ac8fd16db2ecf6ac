// Stand-in for UnityEngine.Random: plain math, computed for real.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			// Reseeding makes a new System.Random, so a given seed gives a different number
			// sequence here than in Unity, which uses its own generator.
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// Uniform in [0, 1], both ends inclusive.
		public static float value => (float)(s_Rng.Next() / (double)(int.MaxValue - 1));

		// max exclusive; max <= min gives min.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(value * 2f - 1f, value * 2f - 1f);
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = insideUnitSphere;
					float sqr = v.sqrMagnitude;
					if (sqr > 1E-4f) return v / (float)Math.Sqrt(sqr);
				}
			}
		}

		// Uniformly distributed unit quaternion (Shoemake).
		public static Quaternion rotation
		{
			get
			{
				double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2.0 * Math.PI, u3 = s_Rng.NextDouble() * 2.0 * Math.PI;
				double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}
	}
}
