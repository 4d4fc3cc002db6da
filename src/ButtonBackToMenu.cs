using UnityEngine;

#pragma warning disable 0108
public class ButtonBackToMenu : MonoBehaviour
{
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
			Invoke("LoadLevel", delay + 0.1f);
		}
		else
		{
			LoadLevel();
		}
		GameObject[] tweenThese = TweenThese;
		foreach (GameObject gameObject in tweenThese)
		{
			TweenPosition.Begin(gameObject, delay, new Vector3(gameObject.transform.localPosition.x - (float)Screen.width, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z)).method = easeType;
		}
		GameObject[] array = scaleIn;
		foreach (GameObject gameObject2 in array)
		{
			TweenScale.Begin(gameObject2, delay, new Vector3(0.01f, 0.01f, 0.01f)).method = easeType;
		}
		GameObject[] array2 = scaleOut;
		foreach (GameObject gameObject3 in array2)
		{
			TweenScale.Begin(gameObject3, delay, new Vector3(gameObject3.transform.localScale.x * scaleAmount.x, gameObject3.transform.localScale.y * scaleAmount.y, gameObject3.transform.localScale.z * scaleAmount.z)).method = easeType;
		}
		GameObject[] array3 = scaleOut2nd;
		foreach (GameObject gameObject4 in array3)
		{
			TweenScale.Begin(gameObject4, delay, new Vector3(gameObject4.transform.localScale.x * scaleAmount2nd.x, gameObject4.transform.localScale.y * scaleAmount2nd.y, gameObject4.transform.localScale.z * scaleAmount2nd.z)).method = easeType;
		}
		Reel2DSymbolsStrip[] array4 = Object.FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[];
		UIPanel[] array5 = fadePanels;
		foreach (UIPanel uIPanel in array5)
		{
			TweenAlpha.Begin(uIPanel.gameObject, fadeTime, 0f).delay = delay - fadeTime;
		}
		Reel2DSymbolsStrip[] array6 = array4;
		foreach (Reel2DSymbolsStrip reel2DSymbolsStrip in array6)
		{
			TweenAlpha.Begin(reel2DSymbolsStrip.gameObject, fadeTime, 0f).delay = delay - fadeTime;
		}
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
		UIPanel[] array = fadePanels;
		foreach (UIPanel uIPanel in array)
		{
			TweenAlpha.Begin(uIPanel.gameObject, fadeTime, 1f).from = 0f;
		}
		Reel2DSymbolsStrip[] array2 = Object.FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[];
		Reel2DSymbolsStrip[] array3 = array2;
		foreach (Reel2DSymbolsStrip reel2DSymbolsStrip in array3)
		{
			TweenAlpha.Begin(reel2DSymbolsStrip.gameObject, fadeTime, 1f).from = 0f;
		}
		GameObject[] array4 = scaleOut;
		foreach (GameObject gameObject in array4)
		{
			Vector3 to = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * scaleAmount.x, gameObject.transform.localScale.y * scaleAmount.y, gameObject.transform.localScale.z * scaleAmount.z);
			TweenScale.Begin(gameObject, delay - delay / 12f, to).method = easeType;
		}
		GameObject[] array5 = scaleOut2nd;
		foreach (GameObject gameObject2 in array5)
		{
			if (!(gameObject2 == null))
			{
				Vector3 to2 = gameObject2.transform.localScale;
				gameObject2.transform.localScale = new Vector3(gameObject2.transform.localScale.x * scaleAmount2nd.x, gameObject2.transform.localScale.y * scaleAmount2nd.y, gameObject2.transform.localScale.z * scaleAmount2nd.z);
				TweenScale.Begin(gameObject2, delay, to2).method = easeType;
			}
		}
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
