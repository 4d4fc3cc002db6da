/*
 * Totals four bonus amounts (login, VIP percentage, more-games and tap winnings), animates each
 * one counting up, and credits their sum to the player when the window is disabled. OnEnable runs
 * Setup, which works out the amounts, then ShowZeroAmount fills in the static labels and the
 * total. The count-up steps form a chain: each one reveals the next group when it finishes, from
 * login to VIP, then more games, then tap-for-chips, then the bottom group. CollectBonusAndClose
 * sets the static collect flag before deactivating, and OnDisable checks that flag before
 * crediting the player.
 */
using UnityEngine;
using System.Collections;
using System;
using pririto.storage;

public class PostLoadCollectBonus : MonoBehaviour {
	private int currentBonus;
	private int moreGamesBonus;
	private int vipBonus;
	private int tapWinnings;
	private bool bShowTimerState;

	public UILabel LoginBonusLabel;
	public UILabel VIPBonusLabel;
	public UILabel PlayerLevelLabel;
	public UILabel MoreGamesBonusLabel;
	public UILabel TapForChipsLabel;
	public UILabel InstallGamesLabel;
	public UILabel TotalLabel;

	public GameObject LoginBonusGrp;
	public GameObject VIPBonusGrp;
	public GameObject MoreGamesGrp;
	public GameObject TapForChipsGrp;
	public GameObject BottomGrp;
	public GameObject gotoMoreGamesButton;

	/// <summary>
	/// Percentage bonus for each VIP index, 25 entries covering indices 0 to 24; for example, index
	/// 3 gives +30%.
	/// </summary>
	private int[] vipBonusTier = new int[] {0,10,20,30,40,50,60,70,80,90,100,110,120,130,140,160,180,200,220,240,260,280,300,350,400};
	private float countDuration = 0.75f;

	/// <summary>
	/// Update refreshes the display only on frames whose count is a multiple of this value.
	/// </summary>
	private int frameSkipper = 30;
	private DateTime lastCollected = JsonDictionary.UnixTimeZero;

	private static PostLoadCollectBonus _Instance = null;
	/// <summary>
	/// The window is fetched from the popup manager on first access and cached after that.
	/// </summary>
	private static PostLoadCollectBonus Instance {
		get {
			if(null == _Instance) {
				_Instance = ConnectionlessPopupManager.GetWindow<PostLoadCollectBonus>();
			}
			return _Instance;
		}
	}

	public int CurrentBonus {
		get {
			return currentBonus;
		}
	}
	public int MoreGamesBonus {
		get {
			return moreGamesBonus;
		}
	}
	public int VipBonus {
		get {
			return vipBonus;
		}
	}
	public int TapWinnings {
		get {
			return tapWinnings;
		}
	}

	void OnEnable() {
		Setup();
		UIEventListener.Get(gotoMoreGamesButton).onClick += IncreaseBonusButtonClick;
	}
	
	void OnDisable() {
		// Stopping the coroutines and hiding every group means the next opening starts with
		// nothing revealed.
		StopAllCoroutines();
		DisableAllGrp();
		UIEventListener.Get(gotoMoreGamesButton).onClick -= IncreaseBonusButtonClick;
		// The total is credited only when the static collect flag is set, which
		// CollectBonusAndClose does before it deactivates the window.
		if(MoreGamesBonusManager.hasCollectLoginBonus) {
			var totalBonus = CalculateTotal();
			App.Player.AddCredits(totalBonus);
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
	}
	private void DisableAllGrp() {
		NGUITools.SetActive(LoginBonusGrp, false);
		NGUITools.SetActive(VIPBonusGrp, false);
		NGUITools.SetActive(MoreGamesGrp, false);
		NGUITools.SetActive(TapForChipsGrp, false);
		NGUITools.SetActive(BottomGrp, false);
	}
	private void Setup() {
		bShowTimerState = GeneralBonusCollectWindow.GetCollectState();
		if(bShowTimerState) {
			// Every fifth collection triples the base bonus: with CreditsBonus 1000 and
			// bonuses_collected 4, (4+1)%5 is 0, so the bonus is 3000; with 5 collected it is
			// 1000.
			currentBonus = GeneralBonusCollectWindow.CreditsBonus * ((App.Player.bonuses_collected+1)%5 == 0 ? 3 : 1);
			moreGamesBonus = MoreGamesBonusManager.GetTotalBonus();
			// This must follow the currentBonus assignment, because the VIP bonus is a percentage
			// of it.
			GetVipBonus();
		}
		else {
			lastCollected = App.Player.last_daily_credits;
			UpdateDisplay();
		}
		ShowZeroAmount();
	}
	void Update() {
		//We only update display every x number of frames
		if((Time.frameCount % frameSkipper == 0) && !bShowTimerState) {
			UpdateDisplay();
		}
	}
	
	private void UpdateDisplay() {
		
	}

	private void ShowZeroAmount() {
		// The displayed percentage uses the same tier index as GetVipBonus; for example,
		// level 5 shows "Level 5 (+50%)".
		int vipLevel = VipTierIndex();
		LoginBonusLabel.text = string.Empty;
		VIPBonusLabel.text = string.Empty;
		PlayerLevelLabel.text = Localization.Localize("viplevel", "Level") + " " + VipHandler.Instance.GetVIPLevel(-1).ToString() + " (+" + vipBonusTier[vipLevel].ToString() + "%)";
		MoreGamesBonusLabel.text = string.Empty;
		// The refresh runs before GamesInstalledRatio is read for the label.
		MoreGamesBonusManager.Instance.OpportuneRefresh();
		InstallGamesLabel.text = Localization.Localize("install_games_upper", "INSTALL GAMES") + " (" + MoreGamesBonusManager.GamesInstalledRatio + ")";
		TapForChipsLabel.text = string.Empty;
		TotalLabel.text = CalculateTotal().ToString(Game.intFormat);
	}


	/// <summary>
	/// retrieve tap-for-chips winning spawned here
	/// </summary>
	/// <param name="amount"></param>
	public void GetTapWinnings(int amount) {
		tapWinnings = amount;
	}
	public int CalculateTotal() {
		return currentBonus + moreGamesBonus + tapWinnings + vipBonus;
	}

	private int VipTierIndex() {
		// Level 0 maps to index 0, level 25 maps to the last index 24, and every other level is
		// used as is.
		return VipHandler.Instance.GetVIPLevel(-1) == 0 ? 0 : VipHandler.Instance.GetVIPLevel(-1) == 25 ? VipHandler.Instance.GetVIPLevel(-1) - 1 : VipHandler.Instance.GetVIPLevel(-1);
	}

	private void GetVipBonus() {
		// For example, level 3 with currentBonus 1000 gives 1000*30*0.01 = 300.
		int vipLevel = VipTierIndex();
		float tempVipBonus = (float)currentBonus * (float)vipBonusTier[vipLevel] * 0.01f;
		// The float product is truncated toward zero.
		vipBonus = (int)tempVipBonus;
	}

	private void CountUpLoginBonus() {
		NGUITools.SetActive(LoginBonusGrp, true);
		// Outside the timer state the login-bonus credit icons are hidden and the VIP group
		// appears at once; otherwise it appears when the count-up ends.
		if(!bShowTimerState) {
			var childrenWithCreditsIcon = GetComponentsInChildren<DynamicCreditsIcon>();
			foreach(var icon in childrenWithCreditsIcon) {
				if(icon.LoginBonus) icon.ToggleCreditsIcon(false);
			}
			NGUITools.SetActive(VIPBonusGrp, true);
		}
		else {
			StartCoroutine(CountUp(currentBonus, LoginBonusLabel, VIPBonusGrp));
		}
	}
	private void CountUpVipBonus() {
		if(!bShowTimerState) {
			var childrenWithCreditsIcon = GetComponentsInChildren<DynamicCreditsIcon>();
			foreach(var icon in childrenWithCreditsIcon) {
				if(icon.VipBonus) icon.ToggleCreditsIcon(false);
			}
			NGUITools.SetActive(MoreGamesGrp, true);
		}
		else {
			StartCoroutine(CountUp(vipBonus, VIPBonusLabel, MoreGamesGrp));
		}
	}
	private void CountUpMoreGamesBonus() {
		if(!bShowTimerState) {
			var childrenWithCreditsIcon = GetComponentsInChildren<DynamicCreditsIcon>();
			foreach(var icon in childrenWithCreditsIcon) {
				if(icon.MoreGamesBonus) icon.ToggleCreditsIcon(false);
			}
			NGUITools.SetActive(TapForChipsGrp, true);
		}
		else {
			StartCoroutine(CountUp(moreGamesBonus, MoreGamesBonusLabel, TapForChipsGrp));
		}
	}
	private void CountUpTapWinnings() {
		// Tap winnings are always animated, and the bottom group is revealed when the animation
		// finishes.
		StartCoroutine(CountUp(tapWinnings, TapForChipsLabel, BottomGrp));
	}
	private void SlideUpCollectButton() {
		NGUITools.SetActive(BottomGrp, true);
	}

	/// <summary>
	/// Collects all bonuses, including login bonus
	/// </summary>
	public void CollectBonusAndClose() {
		// The flag must be set before deactivation, because deactivation triggers OnDisable, which
		// reads it.
		MoreGamesBonusManager.hasCollectLoginBonus = true;
		NGUITools.SetActive(this.gameObject, false);
	}

	IEnumerator CountUp(decimal targetAmount, UILabel amtLabel, GameObject LabelGrp) {
		// The rate is per second, so the label reaches the target in about countDuration seconds;
		// for a target of 300 that is 400 per second, about 6.7 per frame at 60 fps.
		var incrementPerFrame = targetAmount/(decimal)countDuration;
		var startAmt = new decimal(0);
		// A target of zero or less skips the loop, so the label shows the target and the next
		// group appears at once.
		while(startAmt < targetAmount) {
			startAmt += incrementPerFrame * (decimal)Time.deltaTime;
			amtLabel.text = startAmt.ToString(Game.intFormat);
			yield return null;
		}
		// Snapping to the target removes the overshoot left by the last increment.
		startAmt = targetAmount;
		amtLabel.text = startAmt.ToString(Game.intFormat);
		NGUITools.SetActive(LabelGrp, true);
	}

	public void IncreaseBonusButtonClick(GameObject sender) {
		MoreGamesBonusManager.Instance.GoIncreaseBonus(true);
	}
}
