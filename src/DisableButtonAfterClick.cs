/*
 * Disables the object's collider when it is clicked and re-enables it after disabledSeconds, which
 * blocks repeat clicks during that interval.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DisableButtonAfterClick : MonoBehaviour {
	[SerializeField] float disabledSeconds = 1f;

	Collider _Button;

	Collider Button {
		get {
			return _Button;
		}
	}

	void Awake() {
		_Button = gameObject.GetComponent<Collider>();
	}

	/// <summary>
	/// Unity stops a coroutine when its object is deactivated, so a collider left disabled mid-wait
	/// is restored here when the object is enabled again.
	/// </summary>
	void OnEnable() {
		Button.enabled = true;
	}

	void OnClick() {
		Button.enabled = false;
		StartCoroutine(WaitAndEnable());
	}

	IEnumerator WaitAndEnable() {
		yield return new WaitForSeconds(disabledSeconds);
		Button.enabled = true;
	}
}
