/*
 * Builds a set of store buttons once and refills them with purchase offers each time the object is
 * enabled. The offers come from StoreController.GetDisplayPurchases for the configured consumable
 * and preference, optionally sorted by ascending sale price. Clicking any button raises
 * PurchaseClicked and, for an independent window, then hides this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ScaledUpsell : MonoBehaviour {

	[SerializeField] private StoreItemButton buttonPrefab;
	[SerializeField] private UIGrid displayNode;
	[SerializeField] private Consumable consumableType;
	[SerializeField] private int numberOfButtonsToDisplay = 3;
	[SerializeField] private List<StoreItemButton> actualButtons = new List<StoreItemButton>();
	[SerializeField] private PackageOrder OrderButtonsBy = PackageOrder.PRICE;
	[SerializeField] private PackagePreference upsellTargetPreference;
	[SerializeField] private bool isIndependentWindow;

	public event EventHandler PurchaseClicked;

	void OnEnable()
	{
		// Buttons are created only when the list is empty, so re-enabling reuses them, and any
		// buttons already assigned in the inspector prevent creation.
		if (actualButtons.Count <= 0)
		{
			CreateButtons();
		}

		PopulateButtons();
	}

	void CreateButtons()
	{
		for (int i=0;i<numberOfButtonsToDisplay;i++)
		{
			GameObject newButton = NGUITools.AddChild(displayNode.gameObject, buttonPrefab.gameObject);
			actualButtons.Add(newButton.GetComponent<StoreItemButton>());
			UIEventListener.Get(newButton).onClick += StoreItemButtonClicked;
		}
		displayNode.Reposition(false);
	}

	void PopulateButtons()
	{
		List<PurchaseModel> actualPurchases = StoreController.GetDisplayPurchases(consumableType, numberOfButtonsToDisplay, upsellTargetPreference);

		// reorder packages in asc order by price
		if (OrderButtonsBy == PackageOrder.PRICE)
		{
			actualPurchases = actualPurchases.OrderBy(p => p.SalePrice).ToList();
		}

		// Both the purchase list and actualButtons need at least numberOfButtonsToDisplay entries;
		// fewer throws ArgumentOutOfRangeException.
		for (int i=0;i<numberOfButtonsToDisplay;i++)
		{
			actualButtons[i].Setup(actualPurchases[i]);
		}
	}

	void StoreItemButtonClicked(GameObject sender)
	{
		RaisePurchaseClicked();
		if (isIndependentWindow)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	private void RaisePurchaseClicked()
	{
		// Copying the delegate to a local keeps a handler that unsubscribes between the null check
		// and the call from causing a null invocation.
		EventHandler purchaseClicked = PurchaseClicked;
		if (purchaseClicked != null)
			purchaseClicked (this, EventArgs.Empty);
	}
}
