// Part of the plain stand-in for the Unity engine: Screen, set by EngineLoop.Engine.SetScreen.
using System;

namespace UnityEngine
{
	public sealed class Screen
	{
		static int w = 1024, h = 768;
		static float screenDpi = 160f;
		static ScreenOrientation orient = ScreenOrientation.LandscapeLeft;

		internal static void Set(int width, int height, float dpi)
		{
			w = width;
			h = height;
			screenDpi = dpi;
			orient = height > width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			Input.deviceOrientation = height > width ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
		}

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		/// <summary>
		/// Setting orientation here only records it and leaves width and height as Set left them,
		/// while on a Unity device the screen turns.
		/// </summary>
		public static ScreenOrientation orientation { get { return orient; } set { orient = value; } }
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
}
