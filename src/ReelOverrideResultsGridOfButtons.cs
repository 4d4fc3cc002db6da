/*
 * Debug panel for forcing slot outcomes, with one symbol picker per reel laid out in a grid.
 * Checkboxes are mirrored onto the slots engine's debug switches and chances, and onto the
 * player's fast-experience flag. Once loading is done, later picker changes copy the chosen
 * symbols into the engine's fixed results and switch the forcing cheat on. The powerup and jackpot
 * checkboxes swap a chance between a forced value and the value read before any change, so
 * unchecking restores it.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class ReelOverrideResultsGridOfButtons : MonoBehaviour {
	
	public SetPopupListChoicesToAvailableSymbols buttonPrefab;
	private SetPopupListChoicesToAvailableSymbols[] buttons;
	[SerializeField]private UICheckbox cheatEnabledCheckbox;
	[SerializeField]private UICheckbox debugForceFreespin;
	[SerializeField]private UICheckbox debugForceMinigame;
	[SerializeField]private UICheckbox debugForceScatter;
	[SerializeField]private UICheckbox debugForcePowerup;
	/// <summary>
	/// Read in Awake, before any checkbox can raise the chance, so unchecking restores the engine's
	/// own value.
	/// </summary>
	private float originalPowerupChance;		
	[SerializeField]private UICheckbox debugForceKey;
	private int originalKeyDropRate = -1;
	[SerializeField]private UICheckbox debugForceBibleJackpot;		
	/// <summary>
	/// The value -1 marks a chance not yet captured; the real chance is read on the first jackpot
	/// click.
	/// </summary>
	private float originalBibleJackpotChance = -1;
	[SerializeField]private UICheckbox earnFastExperience;
	
	
	/// <summary>
	/// Counts popup change events after loading; the first numberOfReels of them are treated as the
	/// pickers' own setup.
	/// </summary>
	private int initialized = 0;
	private bool loaded = false;
	

	
	private void Awake(){
		originalPowerupChance = SlotsEngine.Instance.powerUpChargeChance;
	}
	
	
	// Use this for initialization
	private void Start () 
	{
		buttons = new SetPopupListChoicesToAvailableSymbols[ SlotsEngine.Instance.machine.numberOfReels ];
		
		UIEventListener.Get(debugForceFreespin.gameObject).onClick += OnForceFreespinClicked;
		UIEventListener.Get(debugForceMinigame.gameObject).onClick += OnForceMinigameClicked;
		UIEventListener.Get(debugForceScatter.gameObject).onClick += OnForceScatterClicked;
		UIEventListener.Get(debugForcePowerup.gameObject).onClick += OnForcePowerupClicked;
		UIEventListener.Get(debugForceKey.gameObject).onClick += OnForceKeyClicked;
		UIEventListener.Get(debugForceBibleJackpot.gameObject).onClick += OnForceBibleJackpotClicked;
		UIEventListener.Get(earnFastExperience.gameObject).onClick += OnEarnFastExperienceClicked;
		
		debugForceFreespin.isChecked = SlotsEngine.Instance.debugForceFreespin;
		debugForceMinigame.isChecked = SlotsEngine.Instance.debugForceMinigame;
		debugForceScatter.isChecked = SlotsEngine.Instance.debugForceScatter;
		
		UIEventListener.Get(cheatEnabledCheckbox.gameObject).onClick += OnCheatEnabledCheckboxClicked;
		cheatEnabledCheckbox.isChecked = SlotsEngine.Instance.debugForceFixed;
		
		// Pickers are named reel0, reel1 and so on in reel order, the same order SetFixedResults
		// reads them in.
		for (int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
		{
			GameObject newButton = NGUITools.AddChild(gameObject, buttonPrefab.gameObject);
			buttons[i] = newButton.GetComponent<SetPopupListChoicesToAvailableSymbols>();
			buttons[i].Setup(gameObject);
			buttons[i].name = "reel" + i;
		}
		
		gameObject.GetComponent<UIGrid>().Reposition(false);
		
		// Sets loaded, so only popup changes from here on are counted, and starts with the forcing
		// cheat unchecked.
		LoadFixedResults();
	}
	
	private void OnPopupChanged()
	{
		if(!loaded){
			return;
		}
		initialized++;
		// With 5 reels, calls 1 to 5 return here, and the 6th change is the first that sets fixed
		// results.
		if(initialized <= SlotsEngine.Instance.machine.numberOfReels){
			return;
		}
		
		// Now we've initialized all the popup lists, activate this cheat
		SetFixedResults();
		
		cheatEnabledCheckbox.isChecked = true;
		
		// Set force results to true
		SlotsEngine.Instance.debugForceFixed = true;
		
		SaveFixedResults();
	}
	
	private void SetFixedResults()
	{
		string[] results = new string[ SlotsEngine.Instance.machine.numberOfReels ];
		for (int i = 0; i < results.Length; i++)
		{
			results[ i ] = buttons[ i ].GetSymbol();
		}
		
		SlotsEngine.Instance.debugFixedResults = results;
	}
	
	private void SaveFixedResults()
	{
	}
	
	private void LoadFixedResults()
	{
		loaded=true;
		cheatEnabledCheckbox.isChecked = false;
	}
	
	private void OnCheatEnabledCheckboxClicked(GameObject sender)
	{
		SlotsEngine.Instance.debugForceFixed = cheatEnabledCheckbox.isChecked;
		// Results are refreshed even when unchecking, so the stored array always matches the
		// pickers.
		SetFixedResults();
	}
	
	private void OnForceFreespinClicked (GameObject sender){
		SlotsEngine.Instance.debugForceFreespin = debugForceFreespin.isChecked;
	}
	
	private void OnForceMinigameClicked (GameObject sender){
		SlotsEngine.Instance.debugForceMinigame = debugForceMinigame.isChecked;
	}
	
	private void OnForceScatterClicked (GameObject sender){
		SlotsEngine.Instance.debugForceScatter = debugForceScatter.isChecked;
	}
	
	private void OnForcePowerupClicked (GameObject sender){
		SlotsEngine.Instance.powerUpChargeChance = debugForcePowerup.isChecked ? 1f : originalPowerupChance;
	}
	
	private void OnForceKeyClicked (GameObject sender){
	}
	
	private void OnForceBibleJackpotClicked (GameObject sender){
		if (originalBibleJackpotChance == -1){
			originalBibleJackpotChance = SlotsEngine.Instance.bibleJackpotChance;
		}
		// Checked forces a 0.2 chance; unchecked restores the captured value.
		SlotsEngine.Instance.bibleJackpotChance = (debugForceBibleJackpot.isChecked ? 0.2f : originalBibleJackpotChance);
	}
	
	private void OnEarnFastExperienceClicked (GameObject sender){
		PlayerScore.Instance.forceFastExp = earnFastExperience.isChecked;
	}
}
