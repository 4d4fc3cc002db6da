/*
 * On enable sets the collider to the inverse flag, then after time seconds flips it; e.g. with
 * inverse false the collider is off for 0.5 seconds, then on.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DisableColliderUntilTime : MonoBehaviour {

	public float time = 0.5f;
	[Tooltip("Keep Collider Enabled Until Time instead.")]
	public bool inverse;

	private Collider objectCollider;

	void OnEnable () {
		objectCollider = gameObject.GetComponent<Collider>();
		objectCollider.enabled = inverse;
		Invoke("Enable", time);
	}

	void Enable () {
		objectCollider.enabled = !inverse;
	}
}
