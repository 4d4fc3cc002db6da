/*
 * Fades its object toward fadeToAlpha over fadeTime, optionally after delay seconds. This happens
 * on enable when autoFadeOutOnActivate is set, or when FadeOut is called. When the tween finishes,
 * Hide runs: it deactivates the object if disableWhenComplete is set, or else tweens alpha back to
 * 1 if fadeOutThenFadeBackIn is set.
 */
using UnityEngine;

public class FadeOutWhenTriggered : MonoBehaviour
{
    public float fadeToAlpha;
    public bool onlyRunOnce;
    bool ranAlready;
    public float delay;
    public bool autoFadeOutOnActivate;
    public bool fadeOutThenFadeBackIn;
    public float fadeTime = 1;
    public bool disableWhenComplete = true;

    void OnEnable()
    {
        if (autoFadeOutOnActivate)
        {
            FadeOut();
        }
    }

    public void FadeOut()
    {
        // ranAlready is set in FadeOutNow, so a delayed fade still waiting does not yet count as a
        // run.
        if (onlyRunOnce && ranAlready) return;
        if (delay == 0)
        {
            FadeOutNow();
        }
        else
        {
            CancelInvoke();
            Invoke("FadeOutNow", delay);
        }
    }

    public void FadeOutNow()
    {
		// Also covers the delayed call, which can fire after the object has been deactivated.
		if(!gameObject.activeSelf)
		{
			return;
		}
		
        ranAlready = true;
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        // Starts the fade from fully opaque.
        if (widget != null) widget.alpha = 1;
        TweenAlpha tween = TweenAlpha.Begin(gameObject, fadeTime, fadeToAlpha);
        if (disableWhenComplete || fadeOutThenFadeBackIn)
        {
            tween.callWhenFinished = "Hide";
            tween.eventReceiver = gameObject;
        }
    }

    void Hide()
    {
        if (disableWhenComplete)
        {
            NGUITools.SetActive(gameObject, false);
        }
        else if (fadeOutThenFadeBackIn)
        {
            FadeIn();
        }
    }

    void FadeIn()
    {
        if (disableWhenComplete || fadeOutThenFadeBackIn)
        {
        	TweenAlpha tween = TweenAlpha.Begin(gameObject, fadeTime, 1);
			// Clears the finish callback left on the tween, so the fade-in does not call Hide
			// again and restart the cycle.
			tween.callWhenFinished = "";
        }
    }

    void CancelFadeOut()
    {
        // Cancels a delayed FadeOutNow that has not run yet.
        CancelInvoke();
    }
}
