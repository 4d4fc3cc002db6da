/*
 * Shows one fading text message. ShowMessage cancels any running show, waits messageShowDelay,
 * fades in the panel (or the label and sprite when no panel is used), optionally slides in from
 * fadePosition, holds for messageShowTime, then fades out and slides toward fadePosition.
 * DisableLabel is reached through the fade-out tween's finish callback, and when
 * destroyWhenFinished is set it destroys the message and re-lays out the parent UITable.
 */
using UnityEngine;
using System.Collections;

public class WinMessage : MonoBehaviour 
{
	#region enspector
	private UIPanel panel;		// panel to fade
	public bool usePanelForFading = true;
	public float fadeInSpeed = 0.25f;	// speed at which the panel widget fades in (0 is instantly)
	public float fadeOutSpeed = 0.25f;	// speed at which the panel widget fades out (0 is instantly)
	public float messageShowTime = 2.0f;	// the time the message will be visible for
	public UILabel messageLabel;
	public UISprite messageSprite;
	public bool destroyWhenFinished = false;
	public float messageShowDelay;
	public bool tweenPositionIn = false;
	public Vector3 fadePosition;
	private Vector3 originalPos;
	public ParticleSystem startParticle;
	private UITable parentTable;
	#endregion

	#region monobehaviour

	private void Start()
	{
		// The panel is looked for on this object first, then on the parent; with usePanelForFading
		// off no search is made, so the label and sprite are faded instead.
		if (!panel && usePanelForFading)
		{
			panel = gameObject.GetComponent<UIPanel>();
		}
		if (!panel && transform.parent && usePanelForFading)
		{
			panel = transform.parent.gameObject.GetComponent<UIPanel>();
		}

		if (!panel && usePanelForFading)
		{
			Debug.LogError("No panel found for " + gameObject.name);
		}

		if (transform.parent)
		{
			parentTable = transform.parent.gameObject.GetComponent<UITable>();
		}
	
		// The position at Start is the rest position that every show returns to.
		originalPos = transform.localPosition;
		if (panel)
		{
			panel.alpha = 0.0f;
		}
		messageLabel.enabled = false;
	}

	private void Update()
	{

	}
	#endregion


	private void TestMessage()
	{
	}

	public void ShowMessage(string msg)
	{
		// Stopping coroutines cancels a pending hide, so a new message restarts the full show
		// time.
		StopAllCoroutines();
		transform.localPosition = originalPos;
		StartParticle();
		StartCoroutine(ShowMessageDelayed(msg));
	}
	
	IEnumerator ShowMessageDelayed(string msg)
	{
		yield return new WaitForSeconds(messageShowDelay);
		messageLabel.enabled = true;
		messageLabel.text = msg;
		if (panel)
		{
			TweenAlpha.Begin(panel.gameObject, fadeInSpeed, 1.0f);
		}
		else
		{
			TweenAlpha.Begin(messageLabel.gameObject, fadeInSpeed, 1.0f);
			TweenAlpha.Begin(messageSprite.gameObject, fadeInSpeed, 1.0f);
		}
		if (tweenPositionIn)
		{
			gameObject.transform.localPosition = fadePosition;
			TweenPosition.Begin(gameObject, fadeInSpeed, originalPos).method = UITweener.Method.EaseIn;
		}
		yield return StartCoroutine(WaitAndHideMessage(messageShowTime));
	}

	private IEnumerator WaitAndHideMessage(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		HideMessage();

	}
	private void HideMessage()
	{
		UITweener tweener;
		if (panel)
		{
			TweenAlpha tweenFadeOut = TweenAlpha.Begin(panel.gameObject, fadeOutSpeed, 0.0f);
			tweenFadeOut.callWhenFinished = "DisableLabel";	//this seems to be broken in NGUI version 3.0.3f, you have to set event receiver manually later
			// The finish callback is delivered to this object, where DisableLabel lives.
			tweener = panel.gameObject.GetComponent<UITweener>();
			tweener.eventReceiver = gameObject;
		}
		else
		{
			TweenAlpha tweenFadeOut = TweenAlpha.Begin(messageLabel.gameObject, fadeOutSpeed, 0.0f);
			TweenAlpha.Begin(messageSprite.gameObject, fadeOutSpeed, 0.0f);
			tweenFadeOut.callWhenFinished = "DisableLabel";	//this seems to be broken in NGUI version 3.0.3f, you have to set event receiver manually later
			tweener = messageLabel.gameObject.GetComponent<UITweener>();
			tweener.eventReceiver = gameObject;			
		}
		// Runs in both branches, so the message always slides toward fadePosition as it fades out,
		// even when tweenPositionIn is off.
		TweenPosition.Begin(gameObject, fadeOutSpeed, fadePosition).method = UITweener.Method.EaseIn;

	}
	public void DisableLabel()
	{
		messageLabel.enabled = false;
		if (destroyWhenFinished)
		{
			NGUITools.Destroy(gameObject);
			if (parentTable)
			{
				parentTable.Reposition();
			}
		}
	}

	private void StartParticle()
	{
				if (startParticle)
				{
						startParticle.Play ();
				}
	}
}
