// Stands in for the Google Play Games plugin's logger (GooglePlayGames.OurUtils.Logger): warnings and
// errors go to the Unity log, debug lines only while DebugLogEnabled is set.
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
	public class Logger
	{
		public static bool DebugLogEnabled { get; set; }

		public static void d(string msg)
		{
			if (DebugLogEnabled)
				Debug.Log("[Play Games] " + msg);
		}

		public static void w(string msg)
		{
			Debug.LogWarning("[Play Games] " + msg);
		}

		public static void e(string msg)
		{
			Debug.LogError("[Play Games] " + msg);
		}

		public static string describe(byte[] b)
		{
			return b == null ? "null" : "byte[" + b.Length + "]";
		}
	}
}
