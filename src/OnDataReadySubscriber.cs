using UnityEngine;

/// <summary>
/// Base of components that act once the app's data is ready: Awake subscribes to the OnDataReady
/// notification and calls DoAwake; each OnDataReady calls DoOnDataReady.
/// </summary>
public class OnDataReadySubscriber : MonoBehaviour
{
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		DoAwake();
	}

	private void OnDataReady()
	{
		DoOnDataReady();
	}

	protected virtual void DoAwake()
	{
	}

	protected virtual void DoOnDataReady()
	{
	}
}
