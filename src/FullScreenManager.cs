/*
 * Switches the slot screen between normal and full-screen views by tweening the reel frame,
 * background and reel scales and the five-star panel position, while hiding controls and fading
 * the reels. Awake records the original scales and position, which GoFullScreen tweens back to
 * when leaving. The static isFullScreenView flag is reset on Awake and OnDisable, and every switch
 * posts OnFullScreenToggle.
 */
using UnityEngine;

public class FullScreenManager : MonoBehaviour
{
	private static FullScreenManager _instance = null;
	/// <summary>
	/// Looks the manager up in the scene on first use; if none exists it logs an error and returns
	/// null, and a later call searches again.
	/// </summary>
	public static FullScreenManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<FullScreenManager>();
				
				if (_instance == null)
				{
					Debug.LogError("FullScreenManager is null in " + Application.loadedLevelName);
				}
			}
			
			return _instance;
		}
	}
	
	public static bool isFullScreenView = false; 
	
	public Transform fullScreenHelpRoot = null;
	[HideInInspector]
	public FullScreenHelpUIRoot fullScreenHelpUIRoot = null;
	public Transform fullScreenHelpControls = null;
	
	public Transform panelFG_ReelsBorder = null;
	private Vector3 panelFG_ReelsBorder_originalScale;
	public Vector3 panelFG_ReelsBorder_scaleUp = new Vector3(1.15f, 1.15f, 1);
	
	public Transform panelBG_ReelsBackground = null;
	private Vector3 panelBG_ReelsBackground_originalScale;
	public Vector3 panelBG_ReelsBackground_scaleUp = new Vector3(1.08f, 1.08f, 1);
	
	public float transitionDuration = 0.45f;
	public UITweener.Method transitionEaseType = UITweener.Method.EaseInOut;
	
	public Transform reelScale = null;
	private Vector3 reelScale_originalScale;
	public Vector3 reelScaleDown = new Vector3(0.5f, 0.5f, 0.5f);
	
	public Transform panelFiveStar = null;
	private Vector3 panelFiveStar_positionOut;
	private Vector3 panelFiveStar_originalPosition;
	public float panelFiveStar_moveDistance = 200;

	void Awake()
	{
		isFullScreenView = false;
		
		// fullScreenHelpRoot and reelScale are used without null checks; the other panels are
		// optional.
		fullScreenHelpUIRoot = fullScreenHelpRoot.GetComponent<FullScreenHelpUIRoot>();
		
		if(panelFG_ReelsBorder)
		{
			panelFG_ReelsBorder_originalScale = panelFG_ReelsBorder.localScale;
		}
		
		if(panelBG_ReelsBackground)
		{
			panelBG_ReelsBackground_originalScale = panelBG_ReelsBackground.localScale;
		}
		
		reelScale_originalScale = reelScale.localScale;
		
		if(panelFiveStar)
		{
			panelFiveStar_originalPosition = panelFiveStar.localPosition;
			// The out position is the original raised by panelFiveStar_moveDistance. Example: y 50
			// with the default 200 gives y 250.
			panelFiveStar_positionOut = new Vector3(panelFiveStar_originalPosition.x, panelFiveStar_originalPosition.y + panelFiveStar_moveDistance, panelFiveStar_originalPosition.z);
		}
	}

	void OnDisable()
	{
		isFullScreenView = false;
	}

	/// <summary>
	/// Only sets the flag and posts the notification; it starts no tweens.
	/// </summary>
	public static void FireFullScreen()
	{
		// Set the boolean so the reel shifting works in slot reel objects (i.e. respins if they were in progress
		isFullScreenView = true;
		
		// Send a message for everything that needs to adapt
		NotificationCenter.DefaultCenter.PostNotification(null, "OnFullScreenToggle");
	}

	public void ToggleFullScreen(bool showHelp = true)
	{
		// Actually fires the animation of things, I think the static version would be more accurately named, tbh
		if(!isFullScreenView)
		{
			// Entering shows the help by default; leaving always hides it.
			GoFullScreen(true, showHelp);
		}
		else
		{
			GoFullScreen(false, false);
		}
	}
	
	public void GoFullScreen(bool state, bool showHelp)
	{
		// Each tween below runs over transitionDuration with the same ease, toward the scaled-up
		// value when entering or the original when leaving.
		isFullScreenView = state;
		
		NGUITools.SetActive(fullScreenHelpRoot.gameObject, showHelp);
		
		if(panelFG_ReelsBorder)
		{
			TweenScale.Begin(panelFG_ReelsBorder.gameObject, transitionDuration, 
				(state ? panelFG_ReelsBorder_scaleUp : panelFG_ReelsBorder_originalScale)).method = transitionEaseType;
		}
		
		TweenScale.Begin(reelScale.gameObject, transitionDuration, 
			(state ? reelScaleDown : reelScale_originalScale)).method = transitionEaseType;
		
		if(panelBG_ReelsBackground)
		{
			TweenScale.Begin(panelBG_ReelsBackground.gameObject, transitionDuration, 
				(state ? panelBG_ReelsBackground_scaleUp : panelBG_ReelsBackground_originalScale)).method = transitionEaseType;
		}
		
		if(panelFiveStar)
		{
			TweenPosition.Begin(panelFiveStar.gameObject, transitionDuration,
				(state ? panelFiveStar_positionOut : panelFiveStar_originalPosition)).method = transitionEaseType;
		}
		
		if(state)
		{
			MonoSingleton<GameControlUI>.Instance.HideAllControls();
		} 
		else 
		{
			MonoSingleton<GameControlUI>.Instance.ShowAllControls();
		}
		
		MonoSingleton<ReelsManager>.Instance.Fade(!state, transitionDuration);
		
		// Receives the flag just set, so saved layouts tween to match the new view.
		UISavedLayoutTransformBasedOnReelSet.TweenAllToNormal(isFullScreenView, transitionDuration, transitionEaseType);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnFullScreenToggle");
	}
}
