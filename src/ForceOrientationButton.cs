/*
 * Holds a screen recognizer reference and a target orientation, which defaults to landscape.
 */
using UnityEngine;

public class ForceOrientationButton : MonoBehaviour
{
	public ScreenRecognizer SR;
	public ScreenRecognizer.Orientation orientation = ScreenRecognizer.Orientation.LANDSCAPE;

	void OnClick()
	{
	}
}
