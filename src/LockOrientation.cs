/*
 * Holds an orientation setting, landscape by default, editable in the inspector.
 */
using UnityEngine;

public class LockOrientation : MonoBehaviour 
{

	[SerializeField]
	private ScreenRecognizer.Orientation OrientationToApply = ScreenRecognizer.Orientation.LANDSCAPE;

}
