using UnityEngine;

/// <summary>
/// Queues the tutorial tips (such as the max-bet tip that GameControlUI shows after many low-bet
/// spins) in the window queue; windows holds one tip window for each E_TYPE, in its order.
/// </summary>
public class UITutorialManager : MonoSingleton<UITutorialManager>
{
	public enum E_TYPE
	{
		MAXBET
	}

	public GameObject[] windows = new GameObject[0];

	public void QueWindow(E_TYPE type)
	{
		int index = (int)type;
		if (index < windows.Length && windows[index] != null)
		{
			AbstractWindowsManager.Instance.AddToQueue(windows[index]);
		}
	}
}
