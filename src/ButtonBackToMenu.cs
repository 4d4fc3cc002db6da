/*
 * On click, loads the configured scene, either immediately or after delay + 0.1 s. Meanwhile it
 * slides objects left by a screen width, shrinks or grows groups, fades panels and reel strips,
 * cancels pending spins and posts OnMenuLoadingSoon. On OnReelsInitialized, ScaleIn plays the
 * reverse entrance and, after delay + 0.2 s, asks SymbolPositions2D to reposition the strips.
 */
using UnityEngine;

#pragma warning disable 0108
public class ButtonBackToMenu : MonoBehaviour
{
	/// <summary>
	/// An empty value turns the click into a no-op.
	/// </summary>
	public string level = string.Empty;

	public float delay;

	public GameObject[] TweenThese;

	public GameObject[] scaleIn;

	public GameObject[] scaleOut;

	public GameObject[] scaleOut2nd;

	public UIPanel[] fadePanels;

	public bool goFullScreen;

	public Vector3 scaleAmount = new Vector3(1.22f, 1.22f, 1f);

	public Vector3 scaleAmount2nd = new Vector3(1.1f, 1.1f, 1f);

	public UITweener.Method easeType = UITweener.Method.EaseIn;

	public float fadeTime = 0.2f;

	public void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
	}

	public void Update()
	{
	}

	public void OnClick()
	{
		if (level == string.Empty)
		{
			return;
		}
		if (delay > 0f)
		{
			// Loads 0.1 s after the delay, once tweens of that length have ended.
			Invoke("LoadLevel", delay + 0.1f);
		}
		else
		{
			LoadLevel();
		}
		foreach (GameObject go in TweenThese)
		{
			// Moves each object left by Screen.width from its current local position over delay
			// seconds.
			TweenPosition.Begin(go, delay, new Vector3(go.transform.localPosition.x - (float)Screen.width, go.transform.localPosition.y, go.transform.localPosition.z)).method = easeType;
		}
		foreach (GameObject go in scaleIn)
		{
			// Shrinks to 1% of full size rather than to zero.
			TweenScale.Begin(go, delay, new Vector3(0.01f, 0.01f, 0.01f)).method = easeType;
		}
		foreach (GameObject go in scaleOut)
		{
			// Grows from the current scale: a scale of 1 with a factor of 1.22 ends at 1.22.
			TweenScale.Begin(go, delay, new Vector3(go.transform.localScale.x * scaleAmount.x, go.transform.localScale.y * scaleAmount.y, go.transform.localScale.z * scaleAmount.z)).method = easeType;
		}
		foreach (GameObject go in scaleOut2nd)
		{
			TweenScale.Begin(go, delay, new Vector3(go.transform.localScale.x * scaleAmount2nd.x, go.transform.localScale.y * scaleAmount2nd.y, go.transform.localScale.z * scaleAmount2nd.z)).method = easeType;
		}
		Reel2DSymbolsStrip[] strips = Object.FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[];
		foreach (UIPanel uIPanel in fadePanels)
		{
			// The fade starts at delay - fadeTime so that it ends with the moves; for example,
			// delay 1 and fadeTime 0.2 start it at 0.8 s.
			TweenAlpha.Begin(uIPanel.gameObject, fadeTime, 0f).delay = delay - fadeTime;
		}
		foreach (Reel2DSymbolsStrip reel2DSymbolsStrip in strips)
		{
			TweenAlpha.Begin(reel2DSymbolsStrip.gameObject, fadeTime, 0f).delay = delay - fadeTime;
		}
		// Stops auto and pending spins and leaves tournament mode before the scene changes.
		SlotsEngine.Instance.CancelAutoAndPending();
		SlotsLiteGame.tournamentMode = false;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMenuLoadingSoon", null);
		if (goFullScreen)
		{
			FullScreenManager.Instance.GoFullScreen(true, false);
		}
	}

	public void LoadLevel()
	{
		// Records the level being left before the LevelManager object is destroyed.
		LevelManager.previousLevelPlayed = LevelManager.CurrentLevel.levelName;
		LevelManager levelManager = Object.FindObjectOfType(typeof(LevelManager)) as LevelManager;
		if (levelManager != null)
		{
			NGUITools.Destroy(levelManager.gameObject);
		}
		SLCWrapper.LoadLevel(level);
	}

	public void ScaleIn()
	{
		foreach (UIPanel uIPanel in fadePanels)
		{
			TweenAlpha.Begin(uIPanel.gameObject, fadeTime, 1f).from = 0f;
		}
		foreach (Reel2DSymbolsStrip reel2DSymbolsStrip in Object.FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[])
		{
			TweenAlpha.Begin(reel2DSymbolsStrip.gameObject, fadeTime, 1f).from = 0f;
		}
		foreach (GameObject go in scaleOut)
		{
			// Reverses the click animation: the current scale becomes the target, the object jumps
			// to the enlarged scale and tweens back over delay - delay/12; for example, 1.2 s
			// gives 1.1 s.
			Vector3 to = go.transform.localScale;
			go.transform.localScale = new Vector3(go.transform.localScale.x * scaleAmount.x, go.transform.localScale.y * scaleAmount.y, go.transform.localScale.z * scaleAmount.z);
			TweenScale.Begin(go, delay - delay / 12f, to).method = easeType;
		}
		foreach (GameObject go in scaleOut2nd)
		{
			// Null entries are skipped in this loop.
			if (!(go == null))
			{
				Vector3 to2 = go.transform.localScale;
				go.transform.localScale = new Vector3(go.transform.localScale.x * scaleAmount2nd.x, go.transform.localScale.y * scaleAmount2nd.y, go.transform.localScale.z * scaleAmount2nd.z);
				TweenScale.Begin(go, delay, to2).method = easeType;
			}
		}
		// Repositions the strips 0.2 s after the scale tweens end.
		Invoke("ScaleOutComplete", delay + 0.2f);
	}

	public void ScaleOutComplete()
	{
		if ((bool)SymbolPositions2D.Instance)
		{
			SymbolPositions2D.Instance.RepositionStrips();
		}
	}

	public void OnReelsInitialized(Notification notification)
	{
		ScaleIn();
	}
}
