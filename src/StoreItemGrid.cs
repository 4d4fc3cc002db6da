/*
 * When no buttons are assigned in the inspector, Start adds copies of the button prefab as
 * children of the attached UIGrid, one per data entry and at most five, and flags the grid to
 * reposition.
 */
using UnityEngine;

[RequireComponent(typeof (UIGrid))]
public class StoreItemGrid : MonoBehaviour
{

	public StoreItemButton buttonPrefab;
	public StoreItemButton[] buttons;

	private UIGrid grid;
	
	


	#region Mono
	/// <summary>
	/// Caches the grid in Awake so that it is available when Start populates it.
	/// </summary>
	void Awake()
	{
		grid = GetComponent<UIGrid>();
	}
	
	void Start()
	{
		if (buttons.Length == 0)
		{
			PopulateGrid(new string[]{"slots_credits1","slots_credits2","slots_credits3","slots_credits4","slots_credits5"}, "credits");
		}
	}
	#endregion

	private void PopulateGrid(string[] data, string itemType)
	{
		Debug.LogError("Every day I'm populatin'");
		// Creation stops at five buttons even if the data array is longer.
		int buttonsToCreate = 5;

		for (int i=0; i<data.Length; i++)
		{

			if (i >= buttonsToCreate)
			{
				break;
			}
			
		    GameObject instance = NGUITools.AddChild(grid.gameObject, buttonPrefab.gameObject);
		}

		grid.repositionNow = true;
	}

	

}
