// Part of the small working replacement for NGUI 2.x: on click, activates (or deactivates) the target.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
