/*
 * Shows a set of choice buttons; a click stores the button's index, passes it to the current
 * BirthdaySlotMachine's SelectFeatureSet and hides the panel. Show resets the choice to -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirthdayPartyChoiceSelection : MonoBehaviour
{
	public List<GameObject> choiceButtons;

	public UIButton randomPick;

	public int chosenIndex = -1;

	private void Start()
	{
		for (int i = 0; i < choiceButtons.Count; i++)
		{
			// Handlers are added only in Start, so each one registers once per instance.
			UIEventListener.Get(choiceButtons[i].gameObject).onClick += onChoiceClicked;
		}
		UIEventListener.Get(randomPick.gameObject).onClick += onRandomPickClicked;
	}

	public void Show()
	{
		chosenIndex = -1;
		NGUITools.SetActive(base.gameObject, true);
	}

	private void onChoiceClicked(GameObject sender)
	{
		// A sender that is not in the list leaves chosenIndex unchanged, for example -1 after
		// Show.
		for (int i = 0; i < choiceButtons.Count; i++)
		{
			if (choiceButtons[i] == sender)
			{
				chosenIndex = i;
			}
		}
		BirthdaySlotMachine birthdaySlotMachine = SlotsEngine.Instance.machine as BirthdaySlotMachine;
		birthdaySlotMachine.SelectFeatureSet(chosenIndex);
		NGUITools.SetActive(base.gameObject, false);
	}

	private void onRandomPickClicked(GameObject sender)
	{
		(SlotsEngine.Instance.machine as BirthdaySlotMachine).SelectFeatureSet(chosenIndex);
		NGUITools.SetActive(base.gameObject, false);
	}
}
