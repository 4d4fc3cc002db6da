using UnityEngine;

/// <summary>
/// Put on a window that OtherWindowsManager queues: it says how to dim the background while the
/// window is shown and whether clicks may pass through to what is behind it.
/// </summary>
public class QueuedWindow : MonoBehaviour
{
	public WindowDarkenType DarkenBackgroundType = WindowDarkenType.Full;
	public bool AllowClickThrough = false;
}
