using UnityEngine;

/// <summary>
/// The popup queue that windows go through so that only one shows at a time. OtherWindowsManager
/// is the implementation in the scenes; Instance finds whichever one the loaded scene holds.
/// </summary>
public abstract class AbstractWindowsManager : MonoBehaviour
{
	private static AbstractWindowsManager instance;

	public static AbstractWindowsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<AbstractWindowsManager>();
			}
			return instance;
		}
	}

	public abstract void AddToQueue(GameObject window);

	public abstract void AddToQueue(GameObject window, int priority);

	public abstract void RemoveFromQueue(GameObject window);

	public abstract void ClearQueueAndDisableCurrentWindow();

	public abstract int DebugGetActiveWindowsCount();

	public abstract int DebugGetQueuedWindowsCount();

	public abstract string DebugGetCurrentWindowName();

	public abstract string DebugGetQueuedWindowsList();
}
