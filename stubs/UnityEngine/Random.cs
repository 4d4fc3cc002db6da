// Part of the plain stand-in for the Unity engine: Random (seed settable, so a test can fix it).
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue = Environment.TickCount;

		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }

		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : min - rng.Next(0, min - max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = value * Mathf.PI * 2f, r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
