// Part of the plain stand-in for the Unity engine: the immediate-mode GUI (nothing is drawn: buttons are never
// pressed, toggles and fields return what they were given).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		static GUISkin currentSkin;

		public static GUISkin skin { get { return currentSkin ?? (currentSkin = ScriptableObject.CreateInstance<GUISkin>()); } set { currentSkin = value; } }
		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}

	public class GUILayout
	{
		/// <summary>
		/// The width is ignored here, where Unity's option carries it into the layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		/// <summary>
		/// Always false, where Unity returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		/// <summary>
		/// Returns the value unchanged; Unity flips it when the toggle is clicked.
		/// </summary>
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static void FlexibleSpace() { }

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// Returns the position given, where Unity returns it moved by scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public sealed class GUILayoutOption { internal GUILayoutOption() { } }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyle() { }

		public static GUIStyle none { get { return new GUIStyle(); } }

		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle { name = "horizontalscrollbar" };
		public GUIStyle horizontalScrollbarThumb { get; set; } = new GUIStyle { name = "horizontalscrollbarthumb" };
		public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle { name = "verticalscrollbarthumb" };
	}
}
