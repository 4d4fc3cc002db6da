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
	}
}
