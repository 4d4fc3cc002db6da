/*
 * On an NGUI click, queues the assigned window with the windows manager, or logs when none is set.
 */
using UnityEngine;

public class WindowsManagerShowWindow : MonoBehaviour 
{
	public GameObject window;

	#region monobehaviour

	private void OnClick()
	{
		if(window != null)
		{
			AbstractWindowsManager.Instance.AddToQueue(window);
		}
		else
		{
			Debug.Log("No window is provided");
		}
	}
	#endregion

}
