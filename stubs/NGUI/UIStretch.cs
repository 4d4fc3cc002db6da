// Part of the small working replacement for NGUI 2.x: stretches the object to a widget or the screen; it keeps its
// settings, with the project's pixel offsets (nothing is laid out on screen).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight, FillKeepingRatio, FitInternalKeepingRatio }

	// Added by the project: pixels taken off each side of the stretched area.
	[System.Serializable]
	public class PixelOffsets
	{
		public int top;
		public int bottom;
		public int left;
		public int right;
	}

	public UIWidget widgetContainer;
	public Style style = Style.None;
	public PixelOffsets pixelOffsets = new PixelOffsets();
}
