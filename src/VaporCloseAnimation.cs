using System.Collections;
using UnityEngine;

/// <summary>
/// Closes a reward window with a puff: DoCloseAnimation hides its text and collect button and
/// starts the background's scale-away (bgScale), then after flashDelay PlayFlash makes the
/// background vanish. Subclasses add the coins (canEmitCoins says whether there is anything to
/// show) and close the window. ResetCloseAnimation brings the window back whole.
/// </summary>
public class VaporCloseAnimation : MonoBehaviour
{
	public GameObject background;
	public GameObject textContents;
	public GameObject collectButton;
	public ParticleSystem coinParticles;
	public Behaviour bgScale;
	public float flashDelay = 0.3f;
	public bool canEmitCoins;

	public virtual void DoCloseAnimation(bool emitCoins)
	{
		canEmitCoins = emitCoins;
		NGUITools.SetActive(textContents, false);
		NGUITools.SetActive(collectButton, false);
		if (bgScale != null)
		{
			bgScale.enabled = true;
		}
		StartCoroutine(Flash());
	}

	private IEnumerator Flash()
	{
		yield return new WaitForSeconds(flashDelay);
		PlayFlash();
	}

	public virtual void ResetCloseAnimation()
	{
		NGUITools.SetActive(background, true);
		NGUITools.SetActive(textContents, true);
		NGUITools.SetActive(collectButton, true);
		if (bgScale != null)
		{
			bgScale.enabled = false;
		}
	}

	protected virtual void PlayFlash()
	{
		NGUITools.SetActive(background, false);
	}
}
