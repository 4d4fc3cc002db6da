/*
 * Runs the level-up choice window: the player takes the level credit reward, raises the bonus by
 * one step, or buys both. OnEnable reads the current bonus, previews it plus the next step and
 * enables the buttons; SetInfo first pays credits for any skipped levels, then fills these labels
 * and the BothBonusRewardReceipt panel. Each choice disables the buttons before granting, and a
 * bonus step is recorded as a count in PlayerPrefs that BonusIncreaseAmount turns into credits.
 * Buying both only starts a purchase; GiveBothRewards grants the two rewards and shows the
 * receipt.
 */
using UnityEngine;

public class ChooseBonusReward : MonoBehaviour 
{
	private BothBonusRewardReceipt _bonusRewardReceipt;
	private BothBonusRewardReceipt bonusRewardReceipt
	{
		get
		{
			if (null == _bonusRewardReceipt)
			{
				_bonusRewardReceipt = ConnectionlessPopupManager.GetWindow<BothBonusRewardReceipt>();
			}
			return _bonusRewardReceipt;
		}
	}

	[SerializeField] private GameObject parentWindow;

    public const float price = 1.99f;

	public UILabel coinRewardLabel;
	public UILabel coinIncreaseToLabel;
	public UILabel coinIncreaseFromLabel;
	public UILabel priceLabel;

	public int baseBonusValue = 1000;
	public Collider[] buttonColliders;

	private int coinReward;
	private int coinIncreaseTo = 1;
	private int coindIncreaseFrom =0;

	private int oldLevel = 0; 
	private bool hasDoneBefore = false;

    /// <summary>
    /// Number of bonus steps taken so far, stored under player_bonus_increase and 0 when never
    /// saved.
    /// </summary>
    private static int BonusIncreaseTimes
	{
		get
		{
			return PlayerPrefs.GetInt("player_bonus_increase", 0);
		}
	}

	/// <summary>
	/// Turns the step count into credits: the first 15 steps add 20 each, the next 50 add 10 and
	/// every later step adds 5, so 20 steps give 300 + 50 = 350 and 70 steps give 300 + 500 + 25 =
	/// 825.
	/// </summary>
	public static int BonusIncreaseAmount
	{
		get
		{
			int timesIncreased = BonusIncreaseTimes;

			// formula for more accurate increases with more times increased
			int first = Mathf.Min(timesIncreased, 15); // 15
			int second = Mathf.Min(Mathf.Max(timesIncreased - 15, 0), 50); // 50
			int last = Mathf.Max(Mathf.Max(timesIncreased - 65, 0), 0); // greater than 65

			int raiseAmount = (first * 20) + (second * 10) + (last * 5);

			return raiseAmount;
		}
	}
	
	/// <summary>
	/// Credits the next step would add, using the same tiers, so OnEnable can preview the raised
	/// bonus.
	/// </summary>
	private int TheoreticalBonusIncrease
	{
		get
		{
			if (BonusIncreaseTimes < 15)
			{
				return 20;
			}
			else if (BonusIncreaseTimes < 65)
			{
				return 10;
			}
			else
			{
				return 5;
			}
		}
	}
	
	private void OnEnable()
	{
		baseBonusValue = BonusCollectEffect.CreditsBonus;
		SetInfo(baseBonusValue, baseBonusValue + TheoreticalBonusIncrease);
		SetCollidersActive(true);
	}
	
	public void SetInfo(int reward, int increasedReward)
	{
		CheckForPowerLevel();
		coinReward = Economy.levelCreditBonus;

		//A list of levelup related special events that give a reward boost should be checked in this if statement
		int multiplier = (SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? 2 : 1);

		coinReward *= multiplier;
		coinRewardLabel.text = coinReward.ToString("#,##0");
		coindIncreaseFrom = reward;
		coinIncreaseTo = increasedReward;
		coinIncreaseFromLabel.text = reward.ToString("#,##0");
		coinIncreaseToLabel.text = increasedReward.ToString("#,##0");
        priceLabel.text = "$" + price.ToString();

		bonusRewardReceipt.SetInfo(coinReward.ToString("#,##0"), reward.ToString("#,##0"), increasedReward.ToString("#,##0"));
	}
	
	/// <summary>
	/// Pays the level credit bonus for levels skipped since the last check; the first call starts
	/// from the load level, or from the server load level when that lies between it and the current
	/// level. Going from level 5 to 8 pays levels 6 and 7 and leaves level 8 to this window, and
	/// storing newLevel keeps later calls from paying twice.
	/// </summary>
	private void CheckForPowerLevel()
	{
		if (!hasDoneBefore)
		{
			oldLevel = ResourceManager.firstLevelOnLoad;
			
			if (ResourceManager.levelOnServerLoad < App.Player.level)
			{
				if (ResourceManager.firstLevelOnLoad < ResourceManager.levelOnServerLoad)
				{
					oldLevel = ResourceManager.levelOnServerLoad;
				}
			}

			hasDoneBefore = true;
		}
		
		int newLevel = App.Player.level;
		int levelDifference = newLevel - oldLevel;
		
		if (levelDifference > 1)
		{
			for (int level = oldLevel + 1; level < newLevel; level++)
			{
				int next = Economy.levelCreditBonus;
				
				Debug.LogWarning("~~~~> WE OWE THE MAN " + next);
				App.Player.AddCredits(next);
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		
		oldLevel = newLevel;
	}
	
	public void CollectReward()
	{
		GiveReward(true);
	}

	public void CollectIncrease()
	{
		GiveIncrease(true);
	}

	public void CollectBoth()
	{
		Debug.Log("Attempting to buy blackjack_buyboth1...");
				
		App.Purchases.Purchase("blackjack_buyboth1");
	}

	public void GiveBothRewards()
	{
		Debug.Log("Purchase successful, granting both rewards to player");
		
		// Both are granted without the delayed close, then the receipt is shown and the window is
		// closed at once.
		GiveIncrease(false);
		GiveReward(false);
		
		NGUITools.SetActive(bonusRewardReceipt.gameObject, true);
		CloseWindow();
	}
	
	private void CloseWindow()
	{
		SetCollidersActive(false);
		NGUITools.SetActive(parentWindow, false);
	}
	
	private void GiveReward(bool closeWindow)
	{
		// The buttons stop taking clicks before credits are added, so a second tap cannot grant
		// again.
		SetCollidersActive(false);
		App.Player.AddCredits(coinReward);

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		
		if (closeWindow)
		{
			Invoke("CloseWindow", 1f);
		}
	}
	
	private void GiveIncrease(bool closeWindow)
	{
		SetCollidersActive(false);
		int playerTimesIncreased = PlayerPrefs.GetInt("player_bonus_increase", 0);

		playerTimesIncreased++;
		PlayerPrefs.SetInt("player_bonus_increase", playerTimesIncreased);
		PlayerPrefs.Save();
		
		if (closeWindow)
		{
			Invoke("CloseWindow", 1f);
		}
	}
	
	public void SetCollidersActive(bool isActive)
	{
		for (int i = 0; i < buttonColliders.Length; i++)
		{
			buttonColliders[i].enabled = isActive;
		}
	}
}
