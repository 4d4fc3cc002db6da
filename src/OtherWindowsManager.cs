/*
 * Queues popup windows and shows them one at a time, lowest priority number first, dimming the
 * background and blocking clicks while they are up. ShowWindow adds a window that is inactive and
 * not already queued. Each LateUpdate counts the active direct children of this object and of
 * every object tagged OtherWindows. When none are active, it starts a coroutine that sorts the
 * queue, activates its head and applies that window's dim and click-through settings. The same
 * pass fades out the dims when nothing is shown, and tells SlotsEngine to add or remove its
 * overlay when the window count leaves or returns to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherWindowsManager : AbstractWindowsManager
{
	/// <summary>
	/// Filled by Instance on first use and kept for later calls.
	/// </summary>
	private static OtherWindowsManager _instance;

	//what will get darkened full-screen
	[SerializeField][Tooltip("The full background UIPanel, serves to dim the background")]
	private GameObject backgroundFull;
	//what will give a nice dim to the slots window only
	[SerializeField][Tooltip("The background banner UIPanel, serves to dim the background")]
	private GameObject backgroundBanner;
	//something we can disable/enable to allow clicks to go through to the spin button or other windows.Could be useful for debugging
	[SerializeField][Tooltip("A collider to prevent clicking through")]
	private GameObject backgroundClickStop;
	
	/// <summary>
	/// Replaced in Awake and after every level load by all objects tagged OtherWindows, so values
	/// set in the inspector do not survive.
	/// </summary>
	public GameObject[] additionalRoots = new GameObject[0]; //any other windows/popups that arent children of this but should be in the queue as well

	/// <summary>
	/// Holds backgroundFull and backgroundBanner, added in Awake; these are the objects
	/// FadeAndDisableActiveBackgrounds works on.
	/// </summary>
	private List<GameObject> backgrounds = new List<GameObject>(); //which backgrounds are active?

	private List<WindowAttributes>	queuedWindows = new List<WindowAttributes>(); //and their priority int

	public class WindowAttributes
	{
		public GameObject windowObject;
		/// <summary>
		/// Lower values are shown first because the queue is sorted ascending; a window queued with
		/// priority 5 goes before one left at the default 128.
		/// </summary>
		public int priorityIndex = WindowAttributes.DefaultPriorityIndex;
		
		public WindowAttributes(GameObject window)
		{
			windowObject = window;
		}

		public WindowAttributes(GameObject window, int priority)
		{
			windowObject = window;
			// Negative priorities are clamped, so -3 is stored as 0, the front of the queue.
			if (priority < 0)
			{
				priority = 0;
			}
			priorityIndex = priority;
		}

		public static int DefaultPriorityIndex
		{
			get
			{
				return 128; 
			}
		}
	}

	public static OtherWindowsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				// Searches the loaded scene; when nothing is found it logs and returns null, and
				// the next access searches again.
				_instance = GameObject.FindObjectOfType<OtherWindowsManager>();
				if (_instance == null)
				{
					Debug.LogError("No OtherWindowsManager present in " + Application.loadedLevelName);
				}
			}
			return _instance;
		}
	}

	#region convenience properties
	TweenAlpha backgroundFullAlpha
	{
		get
		{
			return backgroundFull.GetComponent<TweenAlpha>();
		}
	}
	TweenAlpha backgroundBannerAlpha
	{
		get
		{
			return backgroundBanner.GetComponent<TweenAlpha>();
		}
	}
	#endregion

	void Awake()
	{
		backgrounds.Add(backgroundFull);
		backgrounds.Add(backgroundBanner);		

		GetAdditionalWindowRoots();
	}
	
	/// <summary>
	/// Logs the current window and every queued name before dropping them. It then hides only the
	/// first active window and resets the counter that gates displaying.
	/// </summary>
	public override void ClearQueueAndDisableCurrentWindow()
	{
		//don't let it fail silently
		if (queuedWindows.Count > 0)
		{
			string queuedWindowNames = string.Empty;
			if (null != CurrentActiveWindow)
			{
				queuedWindowNames += CurrentActiveWindow.name + "(CurrentActiveWindow)\n";
			}			
			foreach (WindowAttributes window in queuedWindows)
			{
				queuedWindowNames += window.windowObject.name + "\n";
			}

			Debug.LogError("[XY&QZ DEBUG INFO] Attempted to change scene with queued windows:\n" + queuedWindowNames);

			queuedWindows.Clear();
		}

		if (null != CurrentActiveWindow)
		{
			NGUITools.SetActive(CurrentActiveWindow, false);
		}

		m_listCount = 0;
	}

	private void OnLevelWasLoaded()
	{
		GetAdditionalWindowRoots();
	}

	void GetAdditionalWindowRoots()
	{
		additionalRoots = GameObject.FindGameObjectsWithTag("OtherWindows");
	}
	
	public void LateUpdate()
	{
		// Counts the windows active at the start of this pass, before any queued window is
		// displayed below.
		int currentWindowCount = DebugGetActiveWindowsCount();
		
		if (queuedWindows.Count > 0)
		{
			//remove any windows that got removed while in the queue (prevent exceptions for maunal GameObject deletions)
			if (null == queuedWindows[0] || null == queuedWindows[0].windowObject)
			{
				// Passing null removes the first entry whose window compares equal to null, which
				// under Unity's equality includes windows destroyed while queued.
				RemoveFromQueue(null);
				m_listCount--;
			}
			
			//if there is basically nothing showing despite there being a list of queued windows, then start showing the list!
			if (currentWindowCount <= 0  &&  m_listCount == queuedWindows.Count)
			{
				m_listCount--;
				StartCoroutine(ShowNextQueuedWindow()); //have to wait a frame for "currentWindow" to return the window just displayed, preventing the same window from appearring twice
			}
		}
		
		//recount, because windows may have been displayed during previous block
		int totalWindowsNextFrame = queuedWindows.Count + currentWindowCount;
		
		//disable background dim windows (if any) if there are no windows to display!
		if (totalWindowsNextFrame == 0)
		{
			FadeAndDisableActiveBackgrounds(0.15f,0f);
			AllowClickThrough(true);
		}
		//if no new windows, but there are old windows, disable dim windows (used to prevent dims unless there is a window to click on)
		else if (totalWindowsNextFrame > 0  &&  null == CurrentActiveQueuedWindow  &&  null != CurrentActiveWindow)
		{
			FadeAndDisableActiveBackgrounds(0.15f,0f);
			AllowClickThrough(true);
		}
		
		//handle elements that are shown when windows are displayed:
		if (0 == lastWindowCount  &&  totalWindowsNextFrame > 0)
		{
			if (null != CurrentActiveQueuedWindow)
			{
				ShowBackground(CurrentActiveQueuedWindow.DarkenBackgroundType);
				AllowClickThrough(CurrentActiveQueuedWindow.AllowClickThrough);
			}
			SlotsEngine.Instance.AddOverlay();
		}
		else if (lastWindowCount > 0  &&  totalWindowsNextFrame <= 0)
		{
			SlotsEngine.Instance.RemoveOverlay();
		}
		
		lastWindowCount = totalWindowsNextFrame;

		// debug to test windows display
		if (Application.isEditor)
		{
			// show random window from either this or additional roots
			if (Input.GetKeyDown(KeyCode.W)  &&  !Input.GetKey(KeyCode.LeftShift)  &&  !Input.GetKey(KeyCode.RightShift))
			{
				// Editor-only test key; passing true to GetComponentsInChildren lets inactive
				// windows be picked too.
				QueuedWindow[] allQueueableWindows = GetComponentsInChildren<QueuedWindow>(true);
				
				if (allQueueableWindows.Length > 0)
				{
					int index = UnityEngine.Random.Range(0, allQueueableWindows.Length);
					string s = allQueueableWindows[index].gameObject.name;
					ShowWindow(allQueueableWindows[index].gameObject);
					
					Debug.LogError("W = RANDOM. ADDING WINDOW: "+s);
				}
			}
			else if (Input.GetKeyDown(KeyCode.W))
			{
				if (Input.GetKey(KeyCode.LeftShift)  ||  Input.GetKey(KeyCode.RightShift))
				{
					if (additionalRoots.Length == 0)
					{
						Debug.LogError("No additional roots");
					}
					else
					{
						// Shift+W picks a random additional root first, then a random queueable
						// window under it.
						int rootIndex = UnityEngine.Random.Range(0, additionalRoots.Length);
						Debug.LogError("Showing random window from root " + additionalRoots[rootIndex].name);
							
						QueuedWindow[] allQueueableWindows = additionalRoots[rootIndex].GetComponentsInChildren<QueuedWindow>(true);
						if (allQueueableWindows.Length > 0)
						{
							int index = UnityEngine.Random.Range(0, allQueueableWindows.Length);
							string s = allQueueableWindows[index].gameObject.name;
							ShowWindow(allQueueableWindows[index].gameObject);
						}
						else
						{
							Debug.LogError("No queueable windows on root " + additionalRoots[rootIndex].name);
						}
					}
				}
			}
				
			if (Input.GetKeyDown(KeyCode.E))
			{
				QueuedWindow[] allQueueableWindows = GetComponentsInChildren<QueuedWindow>(true);
				if (0 == allQueueableWindows.Length) return;
				
				// E queues this object's windows in order; debugWindowIndex wraps to 0 after the
				// last one.
				string s = allQueueableWindows[debugWindowIndex].gameObject.name;
				ShowWindow(allQueueableWindows[debugWindowIndex].gameObject);
				
				debugWindowIndex++;
				if (debugWindowIndex >= allQueueableWindows.Length)
				{
					debugWindowIndex = 0;
				}
				
				Debug.LogError("E = ORDERED. ADDING WINDOW: "+s);
			}
		}
	}

	/// <summary>
	/// Reports the head of the queue, which is only sorted once a display starts, or an empty
	/// string when the queue is empty or the head's window is gone.
	/// </summary>
	public override string DebugGetCurrentWindowName()
	{
		string currentWindow = string.Empty;
		if (queuedWindows.Count > 0  &&  queuedWindows[0] != null  &&  null != queuedWindows[0].windowObject)
		{
			currentWindow = queuedWindows[0].windowObject.name;
		}
		return currentWindow;
	}

	public override void AddToQueue(GameObject window)
	{
		//backwards compatible
		ShowWindow(window);
	}

	public override void AddToQueue(GameObject window, int priority)
	{
		//backwards compatible
		ShowWindow(window, priority);
	}

	/// <summary>
	/// Windows that are already active or already queued are ignored, so repeated calls queue a
	/// window only once; the window stays inactive until LateUpdate displays it.
	/// </summary>
	public void ShowWindow(GameObject window)
	{
		if (!window.activeSelf  &&  !isDuplicate(window))
		{
			queuedWindows.Add(new WindowAttributes(window));
			m_listCount++;
		}
	}

	public void ShowWindow(GameObject window, int priority)
	{
		if (!window.activeSelf  &&  !isDuplicate(window))
		{
			queuedWindows.Add(new WindowAttributes(window, priority));
			m_listCount++;
		}
	}

	private int m_listCount; //prevents the entire list from being added in descending order

	private int lastWindowCount;

	private int debugWindowIndex;
	
	/// <summary>
	/// After sorting, the head is activated; a window without a QueuedWindow component leaves the
	/// current dim and click settings as they are.
	/// </summary>
	private IEnumerator ShowNextQueuedWindow()
	{
		yield return new WaitForEndOfFrame(); //needed for proper counting of active windows
		
		SortListByPriority();
		if (0 == queuedWindows.Count  ||  null == queuedWindows[0].windowObject)
		{
			if (queuedWindows.Count > 0)
			{
				queuedWindows.RemoveAt(0);
			}
			m_listCount = queuedWindows.Count;
			yield break;
		}
		DisplayWindow(queuedWindows[0].windowObject);

		QueuedWindow qw = queuedWindows[0].windowObject.GetComponent<QueuedWindow>();
		if (null != qw)
		{
			ShowBackground(qw.DarkenBackgroundType);
			AllowClickThrough(qw.AllowClickThrough);
		}
		
		queuedWindows.RemoveAt(0);
	}

	private void DisplayWindow(GameObject window)
	{
		NGUITools.SetActive(window, true);
	}

	public QueuedWindow CurrentActiveQueuedWindow
	{
		get
		{
			if (CurrentActiveWindow != null)
			{
				QueuedWindow qw = CurrentActiveWindow.GetComponent<QueuedWindow>();
				if (null != qw)
				{
					return qw;
				}
				return null;
			}
			return null;
		}
	}
	
	/// <summary>
	/// The first active child in sibling order, with this object's children before those of
	/// additional roots, or null when none is active.
	/// </summary>
	public GameObject CurrentActiveWindow
	{
		get
		{
			if (GetActiveWindows().Count > 0)
			{
				return GetActiveWindows()[0];
			}
			return null;
		}
	}

	//Return a list of GameObjects that are active
	public List<GameObject> GetActiveWindows()
	{
		List<GameObject> activeWindows = new List<GameObject>();
		
		//from this root
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i) == null)
			{
				Debug.LogError("GetActiveWindows found a null in index "+i);
			}
			else if (transform.GetChild(i).gameObject.activeSelf)
			{
				activeWindows.Add(transform.GetChild(i).gameObject);
			}
		}
		
		//and any 'other windows'
		foreach (GameObject additionalRoot in additionalRoots)
		{
			for (int i = 0; i < additionalRoot.transform.childCount; i++)
			{
				if (additionalRoot.transform.GetChild(i) == null)
				{
					Debug.LogError("GetActiveWindows found a null in index "+i + "(other)");
				}
				else if (additionalRoot.transform.GetChild(i).gameObject.activeSelf)
				{
					activeWindows.Add(additionalRoot.transform.GetChild(i).gameObject);
				}
			}
		}
		
		return activeWindows;
	}

	/// <summary>
	/// Walks the same children as GetActiveWindows, counting them instead of collecting them.
	/// </summary>
	public override int DebugGetActiveWindowsCount()
	{
		int count = 0;
		
		//from this root
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i) == null)
			{
				Debug.LogError("GetActiveWindowsCount found a null in index "+i);
			}
			else if (transform.GetChild(i).gameObject.activeSelf)
			{
				count++;
			}
		}
		
		//and any 'other windows'
		foreach (GameObject additionalRoot in additionalRoots)
		{
			for (int i = 0; i < additionalRoot.transform.childCount; i++)
			{
				if (additionalRoot.transform.GetChild(i) == null)
				{
					Debug.LogError("GetActiveWindowsCount found a null in index "+i + " (other)");
				}
				else if (additionalRoot.transform.GetChild(i).gameObject.activeSelf)
				{
					count++;
				}
			}
		}
		
		return count;
	}

	public override string DebugGetQueuedWindowsList()
	{
		return GetQueuedWindowNames();
	}

	public string GetActiveWindowNames()
	{
		string names = string.Empty;
		
		//from this root
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				names += transform.GetChild(i).name + "\n";
			}
		}
		
		//and any 'other windows'
		foreach (GameObject additionalRoot in additionalRoots)
		{
			for (int i = 0; i < additionalRoot.transform.childCount; i++)
			{
				if (additionalRoot.transform.GetChild(i).gameObject.activeSelf)
				{
					names += additionalRoot.transform.GetChild(i).name + "\n";
				}
			}
		}
		
		return names;
	}

	public override int DebugGetQueuedWindowsCount()
	{
		return queuedWindows.Count;
	}

	/// <summary>
	/// Each line is the window name followed by its priority, such as Bonus (128); broken entries
	/// are reported inline and also logged.
	/// </summary>
	public string GetQueuedWindowNames()
	{
		if (null == queuedWindows)
		{
			Debug.LogError("[XY debug] queuedWindows is null. Something bad.");
			return "queuedWindows is null. Something bad.";
		}

		string names = string.Empty;
		for (int i = 0; i < queuedWindows.Count; i++)
		{
			if (null == queuedWindows[i])
			{
				names += "queuedWindows[" + i + "] is null!";
				Debug.LogError("[XY debug] queuedWindows[" + i + "] is null!");
			}
			else if (null == queuedWindows[i].windowObject)
			{
				names += "queuedWindows[" + i + "].windowObject is null!";
				Debug.LogError("[XY debug] queuedWindows[" + i + "].windowObject is null!");					}
			else
			{
				names += queuedWindows[i].windowObject.name + " (" + queuedWindows[i].priorityIndex + ")\n";
			}
		}
		return names;
	}

	public string GetWindowRootNames()
	{
		string names = string.Empty;
		for (int i = 0; i < additionalRoots.Length; i++)
		{
			names += additionalRoots[i].name + "\n";
		}
		return names;
	}

	#region methods used to show/hide queued windows
	/// <summary>
	/// Compares by reference against every queued entry.
	/// </summary>
	private bool isDuplicate(GameObject window)
	{
		bool dup = false;
		if (queuedWindows.Count > 0)
		{
			for (int i = 0; i < queuedWindows.Count; i++)
			{
				if (queuedWindows[i].windowObject == window)
				{
					dup = true;
					break;
				}
			}
		}
		return dup;
	}

	public override void RemoveFromQueue(GameObject window)
	{
		WindowAttributes w = FindWindowAttributeFromObject(window);
		queuedWindows.Remove(w);
	}
	
	private WindowAttributes FindWindowAttributeFromObject(GameObject window)
	{
		WindowAttributes localWindow = null;
		
		for (int i = 0; i < queuedWindows.Count; i++)
		{
			if ( queuedWindows[i].windowObject == window)
			{
				localWindow = queuedWindows[i];
				break;
			}
		}
		
		return localWindow;
	}
	
	/// <summary>
	/// Sorts ascending by priorityIndex; List.Sort is not stable, so windows with equal priority
	/// may change their relative queue order.
	/// </summary>
	private void SortListByPriority()
	{
		queuedWindows.Sort(
			(WindowAttributes x, WindowAttributes y) => {
				return x.priorityIndex.CompareTo(y.priorityIndex);
			}
		);	
	}
	#endregion

	#region methods to fade or disable background dims
	/// <summary>
	/// Full and Banner each fade every active dim out, then fade themselves in to 0.75 alpha over
	/// 0.15 seconds. When the requested dim is already active and not fading out nothing changes, and None fades all
	/// dims out.
	/// </summary>
	public void ShowBackground(WindowDarkenType darkenType)
	{
		switch (darkenType)
		{
			case WindowDarkenType.None :
				{
					FadeAndDisableActiveBackgrounds(0.15f, 0f);
					break;
				}
			case WindowDarkenType.Full :
				{
					if (!backgroundFull.activeInHierarchy  ||  (null != backgroundFullAlpha  &&  backgroundFullAlpha.to == 0f))
					{
						FadeAndDisableActiveBackgrounds(0.15f, 0f);
						NGUITools.SetActive(backgroundFull, true);
						TweenAlpha.Begin(backgroundFull, 0.15f, 0.75f);
					}
					break;
				}
			case WindowDarkenType.Banner :
				{
					if (!backgroundBanner.activeInHierarchy  ||  (null != backgroundBannerAlpha  &&  backgroundBannerAlpha.to == 0f))
					{
						FadeAndDisableActiveBackgrounds(0.15f, 0f);
						NGUITools.SetActive(backgroundBanner, true);
						TweenAlpha.Begin(backgroundBanner, 0.15f, 0.75f);
					}
					break;
				}
		}
	}

	/// <summary>
	/// Only an alpha of exactly 0 schedules disabling after the fade; any other alpha leaves the
	/// backgrounds active at that value.
	/// </summary>
	public void FadeAndDisableActiveBackgrounds(float duration=0.15f, float alpha=1f)
	{
		foreach (GameObject background in backgrounds)
		{
			if (background.activeInHierarchy)
			{
				TweenAlpha.Begin(background, duration, alpha);
				if (alpha == 0)
				{
					StartCoroutine(WaitAndDisableBackground(background, duration));
				}
			}
		}
	}

	/// <summary>
	/// Checks activity only before waiting; after the delay the object is disabled unless it has
	/// since been faded back in.
	/// </summary>
	private IEnumerator WaitAndDisableBackground(GameObject go, float delay)
	{
		if (!go.activeInHierarchy)
		{
			yield break;
		}
		yield return new WaitForSeconds(delay);
		TweenAlpha ta = go.GetComponent<TweenAlpha>();
		if (null == ta  ||  ta.to == 0f)
		{
			NGUITools.SetActive(go, false);
		}
	}

	public void SetBackgroundsActive(bool active)
	{
		foreach (GameObject background in backgrounds)
		{
			NGUITools.SetActive(background, active);
		}
	}

	/// <summary>
	/// The blocker is active exactly when clicks should be stopped.
	/// </summary>
	public void AllowClickThrough(bool allow)
	{
		NGUITools.SetActive(backgroundClickStop, !allow);
	}
	#endregion

	/// <summary>
	/// Removes the SlotsEngine overlay when this manager is destroyed.
	/// </summary>
	public void OnDestroy()
	{
		SlotsEngine.Instance.RemoveOverlay();
	}
}
