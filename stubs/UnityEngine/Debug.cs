// Part of the plain stand-in for the Unity engine: Debug (messages go to Engine.Log, errors also to Engine.Errors).
using System;
using EngineLoop;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { Engine.Write("Log", message, false); }
		public static void LogWarning(object message) { Engine.Write("Warning", message, false); }
		public static void LogWarning(object message, Object context) { Engine.Write("Warning", message, false); }
		public static void LogError(object message) { Engine.Write("Error", message, true); }
		public static void LogError(object message, Object context) { Engine.Write("Error", message, true); }
		public static void LogException(Exception exception) { Engine.Write("Exception", exception, true); }
		public static void LogException(Exception exception, Object context) { Engine.Write("Exception", exception, true); }
	}
}
