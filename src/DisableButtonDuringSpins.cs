/*
 * Disables its UIButton during whichever spin, free-spin, power-up or auto-spin states are ticked.
 * Observers are added in Awake only for flags set at that time. Start notifications disable the
 * button at once, while end notifications rerun CheckStatus, which re-evaluates every ticked
 * condition. This way one state ending doesn't re-enable the button while another still applies.
 */
using UnityEngine;

public class DisableButtonDuringSpins : MonoBehaviour
{
	// public
	public 	bool disableDuringSpins = true;
	public	bool disableDuringFreeSpins;
	public	bool disableDuringFreePowerUpActive;
	public	bool disableDuringAutoSpins;
	
	// private
	private UIButton button;

	void Awake () 
	{
		button = transform.GetComponent<UIButton>();
		
		// spins
		if(disableDuringSpins) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");	
		}
		
		// free spins
		if(disableDuringFreeSpins) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");		
		}
		
		// free power up
		if(disableDuringFreePowerUpActive) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpActivated");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpStopped");
		}
		
		// auto spins
		if(disableDuringAutoSpins) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnAutoSpinStart");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnAutoSpinEnd");		
		}
	}
	
	void OnEnable() {
		CheckStatus();
	}
	
	void CheckStatus()
	{
		// The button's state is left alone while this component is disabled.
		if(!enabled) {
			return;
		}
		// Outside the game scene the button is never changed here.
		if(SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.game) {
			button.isEnabled = !ShouldIDisableNow();
		}
	}
	
	/// <summary>
	/// Returns true as soon as any ticked condition holds, checking spin, free spins, power-up and
	/// auto-spin in that order.
	/// </summary>
	private bool ShouldIDisableNow()
	{
		if(disableDuringSpins)
		{
			if(MonoSingleton<ReelsManager>.Instance.GetSpinState() != ReelsManager.SpinState.Idle)
				return true;
		}
		
		if(disableDuringFreeSpins)
		{
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
				return true;
		}
		
		if(disableDuringFreePowerUpActive)
		{
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_active)
				return true;
		}
		
		if(disableDuringAutoSpins)
		{
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.HasState(SlotsEngine.State.AUTOSPIN))
				return true;
		}		

		return false;
	}	
	
	// Notifications
	void OnSpinStarted() {
		if(disableDuringSpins)
			button.isEnabled = false;
	}
	
	void OnSpinEnded() {
		CheckStatus();
	}
	
	void OnFreeSpinsStart() {
		if(disableDuringFreeSpins)
			button.isEnabled = false;
	}
	
	void OnFreeSpinsEnd() {
		CheckStatus();
	}	
	
	void OnAutoSpinStart() {
		if(disableDuringAutoSpins)
			button.isEnabled = false;
	}
	
	void OnAutoSpinEnd() {
		CheckStatus();
	}
	
	void OnPowerUpActivated() {
		if(disableDuringFreePowerUpActive) {
			button.isEnabled = false;	
		}
	}
	
	void OnPowerUpStopped() {
		CheckStatus();
	}	
}
