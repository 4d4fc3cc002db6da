using UnityEngine;

/// <summary>
/// Holds the store's place in the window queue during the out-of-credits flow: when the queue
/// shows it, it opens the credits store in the out-of-credits context and closes itself.
/// </summary>
public class StoreQueuePlaceHolder : MonoBehaviour
{
	private void OnEnable()
	{
		if (StoreClosedContextHandler.Instance != null)
		{
			StoreClosedContextHandler.Instance.Context = StoreOpenedContext.OUT_OF_CREDITS;
		}
		if (StoreViewUI.Instance != null)
		{
			StoreViewUI.Instance.OpenStore(Consumable.credits);
		}
		NGUITools.SetActive(gameObject, false);
	}
}
