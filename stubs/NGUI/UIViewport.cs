// Part of the small working replacement for NGUI 2.x: sets a camera's view to the area between two markers; it keeps
// them (nothing is rendered).
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
}
