/*
 * Holds static switches and chances that can turn a spin into a forced loss. Knob values are read
 * from App.Storage once, on the first isMasterEnabled call. highBalanceLoss and powerSpinLoss each
 * roll a fixed chance, but only while their game condition holds.
 */
using UnityEngine;

public class SlotsRNGGod : MonoBehaviour {
	/// <summary>
	/// Values are distinct powers of two, so flags combine with bitwise OR; NATURAL is the empty
	/// set.
	/// </summary>
	public enum EventControl
	{
		NATURAL = 0,
		DESIRE_FREESPIN = (1 << 0),
		DESIRE_MINIGAME = (1 << 1),
		DESIRE_HIT 		= (1 << 2),
		DESIRE_NO_MINIGAME = (1 << 3),
		DESIRE_NO_FREESPIN = (1 << 4),
		DESIRE_MISS = (1 << 5),
		FORCE_LOSS = (1 << 6),
		GUARANTEE_EARLY_SESSION_HIT = (1 << 7),
	};
	
	static bool ENABLED = true;
	static bool KNOBS_LOADED = false;
	static public System.Random rand = new System.Random();
	static public int earlySessionSpins = 0;
	static public int blazingSevensFTUX = 0;
	static public int maxFTUXLevel = 4; // default 4
	static public int ftuxSpins = 0;
	static public int highBalanceFactor = 10000;
	static public float highBalanceBleedRate = .1f;
	static public float powerSpinBleedRate = .1f;
	
	/// <summary>
	/// Runs at most once because KNOBS_LOADED stays true, so a value set by enableRNG before the
	/// first isMasterEnabled call is overwritten here.
	/// </summary>
	static void loadKnobs(){
		if (KNOBS_LOADED) {
			return;
		}
		ENABLED = App.Storage.getKnobs().IsRNGGodEnabled ();
		highBalanceFactor = App.Storage.getKnobs().highBalanceThreshold();
		highBalanceBleedRate = App.Storage.getKnobs().highBalanceDrain();
		KNOBS_LOADED = true;
	}
	
	static public bool isMasterEnabled(){
		loadKnobs();
		return ENABLED;
	}
	
	static public void enableRNG(bool state) {
		ENABLED = state;
	}

	static public bool isEnabled()
	{
		return ENABLED;
	}
	
	static public bool highBalanceLoss(){
		if (!LevelManager.CurrentLevel.hasPowerSpins){
			return false;
		}
		
		// Example: with highBalanceFactor 10000, a balance of 9999 never bleeds, while 10000 or
		// more rolls against highBalanceBleedRate, so 0.1 gives about one true in ten calls.
		if (App.Player.credits < highBalanceFactor) {
			return false;
		}
		
		bool result = Random.Range(0.0f,1.0f) < highBalanceBleedRate;
		return result;
	}
	
	static public bool powerSpinLoss(){
		if (!SlotsEngine.Instance.power_up_active){
			return false;
		}
		
		bool result = Random.Range(0.0f,1.0f) < powerSpinBleedRate;
		return result;
	}
}
