using System;
using UnityEngine;

/// <summary>
/// Counts down on its label ("h:mm:ss") the time until a bonus can be collected again: the timed
/// login bonus (from App.Player.last_daily_credits, every GeneralBonusCollectWindow.BonusRefresh) or
/// the more-games bonus (from last_more_games_bonus, every MoreGamesBonusManager.collectInterval).
/// </summary>
[RequireComponent(typeof(UILabel))]
public class DynamicCountdownLabel : MonoBehaviour
{
	public enum Countdown
	{
		LoginBonus,
		MoreGamesBonus
	}

	public Countdown countdown = Countdown.LoginBonus;

	private UILabel label;

	private void Awake()
	{
		label = GetComponent<UILabel>();
	}

	private void Update()
	{
		if (App.Player == null)
		{
			return;
		}
		DateTime next;
		if (countdown == Countdown.LoginBonus)
		{
			next = App.Player.last_daily_credits.AddSeconds(GeneralBonusCollectWindow.BonusRefresh);
		}
		else
		{
			next = App.Player.Properties.last_more_games_bonus.AddSeconds(MoreGamesBonusManager.collectInterval);
		}
		TimeSpan left = next - DateTime.UtcNow;
		if (left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}
		label.text = (int)left.TotalHours + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
	}
}
