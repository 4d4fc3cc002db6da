using UnityEngine;

/// <summary>
/// A button that opens the store on the tab of its kind of goods; inside the store it switches tabs.
/// </summary>
public class ButtonOpenStore : MonoBehaviour
{
	public UIButton button;
	public Consumable storeTab = Consumable.credits;

	private void Awake()
	{
		if (button == null)
		{
			button = GetComponent<UIButton>();
		}
	}

	private void OnClick()
	{
		StoreViewUI.Instance.OpenStore(storeTab);
	}
}
