/*
 * Fades its object in from alpha 0 to fadeToAlpha over fadeTime whenever it is enabled, either at
 * once or after delay seconds. The UIWidget alpha is zeroed first, or the UIPanel's when there is
 * no widget, so the fade starts from invisible.
 */
using UnityEngine;

public class FadeInOnActivate : MonoBehaviour
{
    public float delay;
	public bool runOnce;	
	bool ranAlready;
	UIWidget widget;
	UIWidget panel;
    public float fadeToAlpha = 1;
    public float fadeTime = 1;


    void OnEnable()
    {		
		// ranAlready is set only in FadeIt, so a delayed fade cancelled before running does not
		// count.
		if(runOnce && ranAlready) return;
		widget = gameObject.GetComponent<UIWidget>();
		if(widget!=null)
		{
			widget.alpha = 0;
		}
		else
		{
			var tempPanel = gameObject.GetComponent<UIPanel>();
			if(tempPanel!=null) tempPanel.alpha = 0;
		}
		if(delay == 0)
		{
			FadeIt();
		}
		else
		{
			// Drops a delayed fade still pending from an earlier enable, so only one fade fires.
			CancelInvoke();
			Invoke("FadeIt", delay);
		}
    }
	
	void FadeIt()
	{
		ranAlready = true;
        TweenAlpha.Begin(gameObject, fadeTime, fadeToAlpha);	
	}
    
}
