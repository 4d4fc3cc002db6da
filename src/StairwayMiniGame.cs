using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stairway, the "MiniGame_Stairway" scene's script: the player climbs the machine's
/// stairwayData a step at a time, opening one of four doors on each; the doors hide the step's values, and a 0
/// ends the climb. The climb's total, taken against what a climb gives on average, goes through the machine's
/// calcMinigameWinnings into its minigameCreditValue, which the spin pays; then the scene posts OnMiniGameComplete
/// and goes.
/// </summary>
public class StairwayMiniGame : MonoBehaviour
{
	public UILabel stepLabel;
	public UILabel totalLabel;
	public UILabel[] doors;
	public UILabel resultLabel;

	SlotMachine machine;
	int step;
	decimal total;
	int[] values;

	void Start()
	{
		machine = SlotsEngine.Instance.machine;
		GameControlUI.Instance.SuspendMainGame();
		Climb();
	}

	// The next step's values, shuffled behind its doors.
	void Climb()
	{
		RandomSet shuffle = new RandomSet();
		shuffle.addIntRange(0, doors.Length - 1);
		values = doors.Select(d => machine.stairwayData[step][shuffle.roll(false)]).ToArray();
		foreach (UILabel door in doors)
			door.text = "?";
		stepLabel.text = "STEP " + (step + 1);
		totalLabel.text = total.ToString(SlotsLiteGame.numberFormat);
	}

	void Open(GameObject door)
	{
		if (values == null)
			return;
		int value = values[Array.IndexOf(doors, door.GetComponentInChildren<UILabel>())];
		values = null;
		door.GetComponentInChildren<UILabel>().text = value.ToString();
		total += value;
		if (value > 0 && ++step < machine.stairwayData.Length)
		{
			Invoke("Climb", 1f);
			return;
		}
		machine.minigameCreditValue = total > 0 ? machine.calcMinigameWinnings(total / Average(0)) : 0;
		totalLabel.text = total.ToString(SlotsLiteGame.numberFormat);
		resultLabel.text = string.Format(Localization.Localize("you_won_XXX_credits"), machine.minigameCreditValue.ToString(SlotsLiteGame.numberFormat));
		Invoke("End", 2f);
	}

	// What the climb from this step gives on average, each door as likely.
	decimal Average(int from)
	{
		if (from >= machine.stairwayData.Length)
			return 0;
		int[] row = machine.stairwayData[from];
		return row.Sum(v => v > 0 ? v + Average(from + 1) : 0) / row.Length;
	}

	void End()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMiniGameComplete");
		Destroy(gameObject);
	}
}
