// Part of the plain stand-in for the Unity engine: Application, a desktop player build (not the editor).
using System;
using EngineLoop;

namespace UnityEngine
{
	public sealed class Application
	{
		/// <summary>
		/// These three answers are fixed here: always playing, never the editor, always
		/// WindowsPlayer; Unity reports the running player.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
		public static NetworkReachability internetReachability { get { return Engine.InternetReachability; } }

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		// scene loads happen at the end of the current frame
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false, null); }
		/// <summary>
		/// An index outside Engine.sceneOrder is passed on as "#" plus the number rather than
		/// rejected with an error as in Unity.
		/// </summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(SceneName(index), false, null); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true, null); }

		static string SceneName(int index)
		{
			return index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index;
		}

		// recorded in Engine.OpenedUrls; nothing is opened
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }

		public static void Quit()
		{
			Runtime.SendToAll("OnApplicationQuit", Runtime.NoArg);
			Engine.QuitRequested = true;
		}

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		/// <summary>
		/// Empty here, so no file is written, unlike Unity, which saves a screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 21
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown, Hungarian = 18
	}
}
