/*
 * In Start, deactivates this object when the SlotsEngine singleton lacks the chosen feature: a
 * named symbol on the machine, keys, power spins or the bible jackpot. It checks only once and
 * only ever hides.
 */
using UnityEngine;

public class ShowBasedOnSymbolAvailable : MonoBehaviour {
	public enum AvailablityOptions {
		CustomSymbolName, 
		Powerups,
		Keys,
		BibleJackpot
	} 
	
	public AvailablityOptions checkAvailabilityOf = AvailablityOptions.CustomSymbolName;
	public string symbolName = "wi";
	
	public void Start() {
		switch(checkAvailabilityOf)
		{
		case AvailablityOptions.CustomSymbolName:
			// Only this case reads symbolName.
			if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsSymbolAvailable(symbolName))
			{
				NGUITools.SetActive(gameObject, false);
			}
			break;
		case AvailablityOptions.Keys:
			if(!MonoSingletonSelfGenerating<SlotsEngine>.Instance.hasKeys){
				NGUITools.SetActive(gameObject, false);
			}
			break;
		case AvailablityOptions.Powerups:
			if(!MonoSingletonSelfGenerating<SlotsEngine>.Instance.hasPowerSpins){
				NGUITools.SetActive(gameObject, false);
			}
			break;
		case AvailablityOptions.BibleJackpot:
			if(!MonoSingletonSelfGenerating<SlotsEngine>.Instance.hasBibleJackpot){
				NGUITools.SetActive(gameObject, false);
			}
			break;
		}
	}
}
