/*
 * Tells GameControlUI a mini-game was triggered each time this object is enabled, and deactivates
 * the object when the mini-game-complete notification arrives.
 */
using UnityEngine;

public class WaitForMiniGameComplete : MonoBehaviour
{
	public void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
	}

	public void OnMiniGameComplete(Notification notification)
	{
		SetActive();
	}
	
	private void SetActive()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void OnEnable()
    {
		MonoSingleton<GameControlUI>.Instance.OnMiniGameWasTriggered();
	}
}
