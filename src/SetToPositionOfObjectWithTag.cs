/*
 * Start finds an object by tag and either copies its world position once or adds a
 * WorldToScreenSpaceAnchor pointed at it.
 */
using UnityEngine;

public class SetToPositionOfObjectWithTag : MonoBehaviour {
	public string tag = string.Empty;
	[Tooltip("Useful if you want to constrain across 2 cameras.")]
	public bool useWorldToScreenSpaceAnchor = false;
	
	void Start () {
		GameObject gameObject = GameObject.FindGameObjectWithTag(tag);

		if (gameObject == null) {
			Debug.LogError("Could not find object with tag " + tag);
		return;
		}

		if (!useWorldToScreenSpaceAnchor) {
			transform.position = gameObject.transform.position;
		} else {
			// The local gameObject holds the tagged object, so this.gameObject is needed here.
			WorldToScreenSpaceAnchor anchor = this.gameObject.AddComponent<WorldToScreenSpaceAnchor>();
			anchor.anchorTo = gameObject.transform;
		}
	}
}
