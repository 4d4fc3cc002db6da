/*
 * When this object is disabled, walks it and every descendant, rewinding each UITweener to its
 * start and enabling it again so the tweens are ready to run from the beginning the next time the
 * object is shown.
 */
using UnityEngine;

public class OnDisableResetTween : MonoBehaviour
{
	private void OnDisable()
	{
		ResetEffectRecursively(transform);
	}

	/// <summary>
	/// Boy does this feel hacky. Does NGUI have something to do this natively?
	/// </summary>
	public void ResetEffectRecursively(Transform t)
	{
		UITweener[] tweenComponents = t.GetComponents<UITweener>();
		if (tweenComponents.Length > 0)
		{
			for (int i = 0; i < tweenComponents.Length; i++)
			{
				tweenComponents[i].Reset();
				tweenComponents[i].enabled = true;
			}
		}
		
		foreach (Transform child in t)
		{
			ResetEffectRecursively(child);
		}
	}
}
