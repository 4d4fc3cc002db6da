/*
 * The first Update after each enable cancels this component's pending Invoke calls; disabling
 * clears the flag so the next enable repeats this.
 */
using UnityEngine;

public class BlackBarTipMessage : MonoBehaviour
{
	private bool reset;

	private void Start()
	{
	}

	private void Update()
	{
		if (!reset)
		{
			Reset();
		}
	}

	private void DisableSelf()
	{
		NGUITools.SetActive(base.gameObject, false);
		reset = false;
	}

	private void OnDisable()
	{
		reset = false;
	}

	private void Reset()
	{
		CancelInvoke();
		reset = true;
	}
}
