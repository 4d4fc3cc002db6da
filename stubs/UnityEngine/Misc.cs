// Part of the plain stand-in for the Unity engine: settings and services with no device behind them.
using System;

namespace UnityEngine
{
	public sealed class Caching
	{
		public static bool ready { get { return true; } }
	}

	public sealed class QualitySettings
	{
		static int level = 2;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
