// Part of the plain stand-in for the Unity engine: Input, fed by EngineLoop.Engine (no device).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> pressed = new List<KeyCode>(), releasing = new List<KeyCode>();

		internal static void Press(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			up.Clear();
			foreach (KeyCode k in releasing) { held.Remove(k); up.Add(k); }
			releasing.Clear();
			down.Clear();
			// Keys pressed are released at the next BeginFrame, so GetKey lasts one frame.
			foreach (KeyCode k in pressed) { held.Add(k); down.Add(k); releasing.Add(k); }
			pressed.Clear();
		}

		internal static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); releasing.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
		/// <summary>
		/// An unknown name gives KeyCode.None and so false; Unity throws an ArgumentException.
		/// </summary>
		static KeyCode Key(string name) { return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None; }

		public static Vector3 mousePosition { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.LandscapeLeft;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, B = 98, E = 101, J = 106, K = 107, M = 109, W = 119, Y = 121,
		F12 = 293, RightShift = 303, LeftShift = 304, LeftControl = 306, LeftAlt = 308
	}
}
