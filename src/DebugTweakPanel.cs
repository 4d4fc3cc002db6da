/*
 * Debug panel for changing credits, player level, time scale and language while the game runs.
 * Awake hides the whole object unless running in the editor or on a company device, and registers
 * the cancel background. Start records the window's default position so that ResetWindowPosition
 * can return to it after CenterWindowPosition moves it; cancelBG stays visible only while the
 * window is centred. Every credit button follows the same order: set credits through PlayerScore,
 * save the player, then post "UpdatePlayerStats" so listeners refresh. Opening the level or
 * language selector also puts the window back in its default position.
 */
using UnityEngine;

/**
 *  ------------
 *  Instructions
 *  ------------
 *  
 *  Put the DebugTweakPanel.cs on the DebugTweakPanel prefab
 */

public class DebugTweakPanel : MonoBehaviour
{
#region GAME OBJECTS & COMPONENTS ------------------------------------------------------------------------

	// Refenreces
	public UICamera camera;
	public Transform draggableRoot;
	public Transform levelSelector;

	// Background to press cancel when the panel is centralized
	public GameObject cancelBG;

#endregion --------------------------------------------------------------------------------------------


#region VARIABLES -------------------------------------------------------------------------------------

	/// <summary>
	/// Cached by the Instance getter.
	/// </summary>
	private static DebugTweakPanel _instance;
	/// <summary>
	/// Captured once in Start; every reset snaps back here.
	/// </summary>
	private Vector3 draggableDefaultPosition;
	public float draggableCenterPositionX = 420;

	/// <summary>
	/// Stays false until the first ToggleDoubleUpCheat call sets it.
	/// </summary>
	private bool  doubleUpBool;
	
#endregion --------------------------------------------------------------------------------------------

	// The references
	public UISlider reelSpeedSlider;
	public UILabel reelSpeedLabel;
	public UISlider timeScaleSlider;
	public UILabel timeScaleLabel;
		
	// Slider minimum and maximum values
	private float minReelSpinSpeed = 0.5f;
	private float maxReelSpinSpeed = 4.0f;
	private float minTimeScale = 0.1f;
	private float maxTimeScale = 10.0f;

	public UIPanel DebugLanguageSelector;
	
	/// <summary>
	/// Finds the first DebugTweakPanel in the scene on first use and caches it; it returns null
	/// while none exists.
	/// </summary>
	public static DebugTweakPanel Instance
	{
		get
		{		
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(DebugTweakPanel)) as DebugTweakPanel;
			}
			return _instance;
		}		
	}
	
	/// <summary>
	/// The selectors and cancel background are turned off and the click handler is attached even
	/// when the panel itself is hidden.
	/// </summary>
	void Awake()
	{
		// Keep The Panel Hiden Unless in Editor or Company Device
		if(!AllowedDevices.CompanyDevice() && !Application.isEditor)
		{
			NGUITools.SetActive(gameObject, false);
		}

		NGUITools.SetActive(levelSelector.gameObject, false);
		NGUITools.SetActive(cancelBG, false);
		
		UIEventListener.Get(cancelBG.gameObject).onClick += CancelBGOnClick;
	}

	// Use this for initialization
	void Start ()
	{
		// This must run before any CenterWindowPosition call, or the reset would restore an
		// already-moved position.
		draggableDefaultPosition = draggableRoot.localPosition;

		InitReelSlider();
		InitTimeScaleSlider();

		// force show if company device
		if( AllowedDevices.CompanyDevice())
		{
			if(autoShowInLobby)
				ShowDebugTweakPanel(SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.mainMenu);
			
			if(autoShowInGame)
				ShowDebugTweakPanel(SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.game);
		}
	}	
		
	public void CancelBGOnClick(GameObject sender)
	{
		ResetWindowPosition();
	}

	public void ShowLevelSelector()
	{
		ShowLevelSelector(true);
	}
	
	public void ShowLevelSelector(bool state)
	{
		if(state)
		{
			// Enable Camera, but don't disable on swith it off to prevent collisions with other cameras
			NGUITools.SetActive(camera.gameObject, true);
		}
		
		NGUITools.SetActive(levelSelector.gameObject, state);
	}
	
	/// <summary>
	/// Passing false deactivates nothing; it only hides cancelBG and restores the default position.
	/// </summary>
	public void ShowDebugTweakPanel(bool state)
	{
		if(state)
		{
			NGUITools.SetActive(draggableRoot.gameObject, state);
			NGUITools.SetActive(camera.gameObject, state);
		}
			
		if(!state)
			ResetWindowPosition();
	}
	
	public void ShowLanguageSelector(bool state)
	{
		
		NGUITools.SetActive(DebugLanguageSelector.gameObject, state);
	}
	
	public void CenterWindowPosition()
	{
		ShowDebugTweakPanel(true);

		NGUITools.SetActive(cancelBG, true);
		// Only X moves to the configured centre; Y and Z keep their default values.
		draggableRoot.localPosition = new Vector3(draggableCenterPositionX, draggableDefaultPosition.y, draggableDefaultPosition.z);
	}
	
	void ResetWindowPosition()
	{
		NGUITools.SetActive(cancelBG, false);
		draggableRoot.localPosition = draggableDefaultPosition;
	}

	void OnResetPlayerButtonClicked() {
		ResetWindowPosition();
	}
	
	void OnResetFreePurchaseButtonClicked() {
		// reset the player prefs
		PlayerPrefs.SetInt("player_got_free_item", 0);
		// set their total purchases back to 0
		App.Player.TotalPurchase = 0;
		// update
		MonoSingleton<StoreViewUI>.Instance.RefreshTabs();
	}
	
	void OnLevelDownButtonClicked() {
		// reduce player level
		App.Player.level--;
		
		App.Player.SaveState();
		
		// refresh the UI
		PlayerScore.Instance.UpdatePlayerLevelText();
	}
	
	void OnLevelUpButtonClicked() {
		// increase player level
		App.Player.level++;
		
		App.Player.SaveState();
		
		// refresh the UI
		PlayerScore.Instance.UpdatePlayerLevelText();
	}
	
	void OnMinus50PercentButtonClicked() {
		
		// Halves credits and rounds down to a whole number of bets, e.g. 1000 credits at a bet of
		// 30: 500/30 = 16.67, truncated to 16, times 30 gives 480.
		decimal targetCredits = System.Math.Truncate((App.Player.credits/2)/SlotsLiteConstants.getBet())*SlotsLiteConstants.getBet();
		PlayerScore.Instance.SetCredits(targetCredits);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void OnPlus50PercentButtonClicked() {

		// Adds half and rounds down to a bet multiple, e.g. 1010 at a bet of 30: 1515/30 = 50.5,
		// truncated to 50, gives 1500.
		decimal targetCredits = System.Math.Truncate((App.Player.credits*1.5m)/SlotsLiteConstants.getBet())*SlotsLiteConstants.getBet();
		PlayerScore.Instance.SetCredits(targetCredits);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void OnSetInitCreditsButtonClicked() {
		
		PlayerScore.Instance.SetCredits((decimal)Economy.initialCredits);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void OnIncCurrentBetCreditsButtonClicked() {
		PlayerScore.Instance.SetCredits(App.Player.credits + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void OnIncCurrentBetX10CreditsButtonClicked() {
		PlayerScore.Instance.SetCredits(App.Player.credits + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice * 10);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void OnDecCurrentBetCreditsButtonClicked() {
		// Clamped at zero, e.g. 20 credits minus a 50 play price sets 0.
		PlayerScore.Instance.SetCredits(System.Math.Max(App.Player.credits - MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice, 0));
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	void InitReelSlider()
	{
		float range = maxReelSpinSpeed - minReelSpinSpeed;
	}
	
	void ReelSpeedSliderChange()
	{
		float range = maxReelSpinSpeed - minReelSpinSpeed;
		
		//set slider value
		float val = (reelSpeedSlider.sliderValue * range) + minReelSpinSpeed;
		
		// update label
		reelSpeedLabel.text = val.ToString("0.00");
		
		Debug.LogError("TODO: Set reel speed in 2.0");
	}

	void OnUseMotionBlurChecked(bool state) {
	}
	
	public void AdjustCredits(GameObject sender)
	{
		float adjustment = 0;
		// The button's GameObject name is the amount, e.g. "-500" removes 500. A name that doesn't
		// parse leaves 0, so credits stay unchanged.
		float.TryParse(sender.name, out adjustment);
		
		if(adjustment > 0)
			PlayerScore.Instance.AddCredits((decimal)adjustment);
		else if(adjustment < 0)
			PlayerScore.Instance.RemoveCredits((decimal)Mathf.Abs(adjustment));
		
		Debug.Log(sender.name);
	}

	public void ShowButtonLevelLoaderDebuggers() {
		Debug.Log("Showing ButtonLevelLoader debugging info. You poor soul...");
	}

	public void ResetBonusCollect() {
	}

	public void ToggleDoubleUpCheat() {
		// The first call only sets the flag; DubZilch.CheatToggle runs from the second call on.
		if(!doubleUpBool) {
			doubleUpBool = true;
			return;
		} else {
			SlotsLiteGame.DubZilch.CheatToggle();
		}
	}
	
	// Add DebugBackend to this gameObject
	public void DebugBackend() {
		
		Debug.Log("Debug Backend (SlotsApp)");
		
		// Reuses a DebugBackend found anywhere in the scene; only when none exists does it add one
		// to this object.
		DebugBackend audit = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
		if(audit == null) {
			audit = gameObject.AddComponent<DebugBackend>();
		}
		if(audit != null) {
			audit.activate = true;
		}
	}
	
	// Add Audit/Events Observer to a new gameObject
	private void DebugEvents() {
		
		Debug.Log("Debug Events");
		
		AuditTracker audit = FindObjectOfType(typeof(AuditTracker)) as AuditTracker;
		if(audit == null) {
			// Unlike DebugBackend, a missing AuditTracker goes on a new, separate GameObject.
			GameObject newGameObject = new GameObject();
			newGameObject.AddComponent<AuditTracker>();
			audit = newGameObject.GetComponent<AuditTracker>();
		}
		if(audit != null) {
			audit.activate = true;
		}
	}


	private void OnLevelSelectButtonClicked()
	{
		ShowLevelSelector(true);
		// The selector is shown first; the panel call with false then moves the window back and
		// hides cancelBG.
		ShowDebugTweakPanel(false);
	}
	
	private void OnLanguageSelectButtonClicked()
	{
		ShowLanguageSelector(true);
		ShowDebugTweakPanel(false);
	}
	
	private void OnDebugTweakPanelDontShowClicked()
	{
		DebugTweakPanelInstantiator debugTweakInstantiator = FindObjectOfType<DebugTweakPanelInstantiator>();
		
		// Does nothing when no instantiator is in the scene.
		if(debugTweakInstantiator)
			debugTweakInstantiator.DontShow(true);
	}
	
	void InitTimeScaleSlider()
	{
		float range = maxTimeScale - minTimeScale;
		// Puts the slider at the current time scale, e.g. a time scale of 1 gives (1 − 0.1)/9.9 ≈
		// 0.091.
		timeScaleSlider.sliderValue = (Time.timeScale - minTimeScale) / range;
	}
	
	void TimeScaleSliderChange()
	{
		float range = maxTimeScale - minTimeScale;
		// Slider 0.5 maps to 0.5 × 9.9 + 0.1 = 5.05.
		float val = (timeScaleSlider.sliderValue * range) + minTimeScale;
		
		// Values between 0.9 and 1.1 snap to exactly 1. The slider is written back so that the
		// handle sits on normal speed.
		if(val > 0.9f && val < 1.1f)
		{
			val = 1.0f;
			timeScaleSlider.sliderValue = (val - minTimeScale) / range;		
		}
		
		timeScaleLabel.text = (val).ToString("0.00");
		Time.timeScale = val;
	}
	
	// Auto Show Debug Tweak Panel
	[Header("Auto Show On Company Devices")]
	public bool autoShowInLobby = false;
	public bool autoShowInGame = false;

}
