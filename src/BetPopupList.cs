/*
 * Drives the bet dropdown, where each entry is a bet level from SlotsLiteConstants, shown either
 * as the raw level or as the machine's play price for it. When the user picks an entry, the
 * selected index is mapped back to a bet, applied to SlotsEngine and tracked. UpdateBetSelection
 * and SetText push the engine's current bet back into the list and its label. Entries are matched
 * as formatted strings, so MakeBetList and UpdateBetSelection must use the same format and display
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0108
public class BetPopupList : MonoBehaviour
{
	public static bool debugLog;

	private static BetPopupList _instance;

	public UILabel betPopupLabel;

	public bool displayMultipliedBets;

	private UIPopupList _betPopupList;

	private string minBetString = "0.10";

	/// <summary>
	/// Set per instance; TrackBetChange clears it on its first call or as soon as the player is not
	/// new, so the first-change event fires at most once.
	/// </summary>
	private bool firstBetChangeEver = true;

	/// <summary>
	/// Lazily finds the first BetPopupList in the scene; if there is none, it returns null and logs
	/// a warning.
	/// </summary>
	public static BetPopupList Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<BetPopupList>();
				if (_instance == null)
				{
					Debug.LogWarning("BetPopupList is not present in " + Application.loadedLevelName);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Fetched lazily, so Awake can use it before Start runs.
	/// </summary>
	public UIPopupList betPopupList
	{
		get
		{
			if (_betPopupList == null)
			{
				_betPopupList = base.gameObject.GetComponent<UIPopupList>();
			}
			return _betPopupList;
		}
	}

	public void Awake()
	{
		// Added here and removed in OnDestroy, so each instance keeps exactly one handler.
		betPopupList.onItemPressed += OnItemPressed;
	}

	public void Start()
	{
		betPopupList.highlightColor = LevelManager.CurrentLevel.buttons;
		// Uses the level background colour but raises alpha to at least 0.8: 0.5 becomes 0.8,
		// while 0.9 stays 0.9.
		betPopupList.backgroundColor = new Color(LevelManager.CurrentLevel.background.r, LevelManager.CurrentLevel.background.g, LevelManager.CurrentLevel.background.b, Mathf.Max(LevelManager.CurrentLevel.background.a, 0.8f));
		SetText();
	}

	public void OnItemPressed(string item)
	{
		if (debugLog)
		{
			Debug.Log("BetPopupList - USER PRESSED " + item);
		}
		// The bet is chosen by index, not by the pressed text, so the list order must match the
		// SlotsLiteConstants order that MakeBetList follows.
		int selectedIndex = betPopupList.GetSelectedIndex();
		if (selectedIndex < 0)
		{
			Debug.LogError("Selection not found in bet list: " + item);
			return;
		}
		decimal bet = SlotsLiteConstants.getBet(selectedIndex);
		// The effect plays only when the bet actually changes; picking the current bet again stays
		// silent.
		if (bet != SlotsEngine.Instance.betLevelSelection)
		{
			GameControlUI.Instance.PlayBetChangedEffect();
		}
		SlotsEngine.Instance.SetBetLevel(bet);
		PlayerScore.Instance.ClearNewBetAvailable();
		TrackBetChange();
		if (debugLog)
		{
			Debug.LogError("BetPopupList - Bet Changed by user: " + bet);
		}
	}

	public void OnClick()
	{
		// Rebuilds the entries each time the list is opened but keeps the current bet selected
		// instead of the first entry.
		UpdateBetPopupChoices(false);
	}

	public void OnDestroy()
	{
		if ((bool)betPopupList)
		{
			betPopupList.onItemPressed -= OnItemPressed;
		}
	}

	public void UpdateBetPopupChoices(bool selectMin = true)
	{
		if (debugLog)
		{
			Debug.LogError("BetPopupList - UPDATE BET POPUP CHOICES");
		}
		if ((bool)betPopupList)
		{
			betPopupList.items = MakeBetList();
			// With selectMin set, the first entry is assigned through the selection setter rather
			// than SelectWithoutNotifying.
			if (selectMin && betPopupList.items.Count > 0)
			{
				betPopupList.selection = betPopupList.items[0];
			}
			else
			{
				UpdateBetSelection();
			}
		}
	}

	public void UpdateBetSelection(bool softChange = true)
	{
		// Formats the engine's bet exactly as MakeBetList formats its entries, so that Contains
		// can match it.
		string text = ((!displayMultipliedBets) ? SlotsEngine.Instance.betLevelSelection : SlotsEngine.Instance.machine.PlayPriceForBetLevel(SlotsEngine.Instance.betLevelSelection)).ToString(SlotsLiteGame.numberFormat);
		if (debugLog)
		{
			Debug.LogError("BetPopupList - UpdateBetSelection thinks betAmount is " + text);
		}
		// A soft change uses SelectWithoutNotifying; otherwise the selection is assigned directly.
		if (betPopupList.items.Contains(text))
		{
			if (softChange)
			{
				betPopupList.SelectWithoutNotifying(text);
			}
			else
			{
				betPopupList.selection = text;
			}
		}
		else
		{
			if (debugLog)
			{
				Debug.LogError("BetPopupList - Bet of " + text + " not found in bet list : (" + betPopupList.GetItemsAsString() + ") . Falling back on highest bet (" + betPopupList.items[betPopupList.items.Count - 1] + ")  softChange: " + softChange.ToString());
			}
			if (softChange)
			{
				// When the current bet is not among the entries, the last entry is selected
				// instead.
				betPopupList.SelectWithoutNotifying(betPopupList.items[betPopupList.items.Count - 1]);
			}
			else
			{
				betPopupList.selection = betPopupList.items[betPopupList.items.Count - 1];
			}
		}
		if ((bool)betPopupLabel)
		{
			// Lets an attached LimitIntLabelTextSize re-check its digits after the text changes.
			LimitIntLabelTextSize component = betPopupLabel.GetComponent<LimitIntLabelTextSize>();
			if ((bool)component)
			{
				component.checkLabelDigits();
			}
		}
	}

	public void SetText()
	{
		decimal d = ((!displayMultipliedBets) ? SlotsEngine.Instance.betLevelSelection : SlotsEngine.Instance.machine.PlayPriceForBetLevel(SlotsEngine.Instance.betLevelSelection));
		if (debugLog)
		{
			Debug.LogError("BetPopupList - SetText: " + d);
		}
		string strValue;
		if (!SlotsLiteGame.useMetricDisplay)
		{
			strValue = d.ToString(SlotsLiteGame.numberFormat);
		}
		else
		{
			strValue = MetricSystem.ConvertCurrencyToMetric(d, 2, 0, 2, 10);
		}
		// Compares before writing, so the effect plays only on a real change and never when no
		// label is assigned.
		if ((bool)betPopupLabel && betPopupLabel.text != strValue)
		{
			GameControlUI.Instance.PlayBetChangedEffect();
		}
		betPopupList.SetLabelText(strValue);
		if ((bool)betPopupLabel)
		{
			LimitIntLabelTextSize component = betPopupLabel.GetComponent<LimitIntLabelTextSize>();
			if ((bool)component)
			{
				component.checkLabelDigits();
			}
		}
	}

	public List<string> MakeBetList()
	{
		// Recalculates the percentage bets before reading the count and the values, so the entries
		// reflect current amounts.
		SlotsLiteConstants.recalcPercentageBets();
		List<string> list = new List<string>();
		for (int i = 0; i < SlotsLiteConstants.getBetCount(); i++)
		{
			if (!displayMultipliedBets)
			{
				list.Add(SlotsLiteConstants.getBet(i).ToString(SlotsLiteGame.numberFormat));
			}
			else
			{
				list.Add(SlotsEngine.Instance.machine.PlayPriceForBetLevel(SlotsLiteConstants.getBet(i)).ToString(SlotsLiteGame.numberFormat));
			}
		}
		return list;
	}

	private void TrackBetChange()
	{
		// Returning players never receive the first-change event.
		if (!App.Player.isNew)
		{
			firstBetChangeEver = false;
		}
		if (firstBetChangeEver)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("Count", "1");
			// The first change puts the bet into the event name with Count "1"; later changes send
			// the generic event with the bet as a property.
			App.Tracker.track(Events.CHANGE_BET_FTUX + " " + SlotsEngine.Instance.betLevelSelection, dictionary, false);
			firstBetChangeEver = false;
		}
		else
		{
			Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
			dictionary2.Add("Bet Selected", SlotsEngine.Instance.betLevelSelection);
			App.Tracker.track(Events.GAMEPLAY_CHANGE_BET, dictionary2, false);
		}
	}
}
