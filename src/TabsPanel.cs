/*
 * In Start, registers OnTabButtonClicked as the click listener of every tab checkbox.
 */
using UnityEngine;

public class TabsPanel : MonoBehaviour {

	public UICheckbox[] tabsButtons;
	
	public void Start()
	{
		for (int i=0; i<tabsButtons.Length; i++)
		{
			UIEventListener.Get(tabsButtons[i].gameObject).onClick += OnTabButtonClicked;
		}
	}
	
	void OnTabButtonClicked(GameObject sender)
	{
	}
}
