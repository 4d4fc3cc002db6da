/*
 * Moves an object between its starting local position and a serialized away position instead of
 * deactivating it.
 */
using UnityEngine;

public class MoveInsteadOfDisable : MonoBehaviour {
	[SerializeField]
	private Vector3 awayPosition;
	private Vector3 defaultPosition;

	void Start () {
		defaultPosition = transform.localPosition;
	}

	public void MoveAway (bool away) {
		transform.localPosition = away ? awayPosition : defaultPosition;
	}
}
