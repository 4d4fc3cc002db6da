// Part of the plain stand-in for the Unity engine: the device's on-screen keyboard. Open shows it; what the player
// types on it (EngineLoop.Engine.Type) becomes its text and closes it as done.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard shown;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public static bool visible { get { return shown != null && shown.active; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			shown = new TouchScreenKeyboard { text = text ?? "", active = true };
			return shown;
		}

		// the player types on the shown keyboard and presses its done key; false when none is shown
		internal static bool Type(string typed)
		{
			if (!visible) return false;
			shown.text = typed;
			shown.done = true;
			shown.active = false;
			shown = null;
			return true;
		}
	}
}
