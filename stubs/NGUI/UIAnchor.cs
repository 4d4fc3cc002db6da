// Part of the small working replacement for NGUI 2.x: anchors the object to a side of a widget or the screen; it
// keeps its settings (nothing is laid out on screen).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public UIWidget widgetContainer;
	public Side side = Side.Center;
}
