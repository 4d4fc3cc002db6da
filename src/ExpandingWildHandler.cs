/*
 * Drives one FullSymbolGrowEffect per reel, indexed by reel number, to show and hide expanding
 * wilds and their energy backgrounds. Start prepares each effect and lines its X position up with
 * ReelsManager.GetSymbolPosition(i, 1, 2) for its reel. A reel index beyond the array's length
 * throws.
 */
using UnityEngine;

public class ExpandingWildHandler : MonoBehaviour {
	public FullSymbolGrowEffect[] growEffect;
	
	void Start () {
		PrepEffects();
	}

	public void ExpandSymbol(int reel, int pos) {
		Debug.Log("ExpandSymbol("+reel+", "+pos+")");
		
		FullSymbolGrowEffect effect = growEffect[reel];
		
		// desiredIndex is set before Activate so the effect starts with this position.
		effect.desiredIndex = pos;
		effect.Activate(true);
	}

	public void Hide(int reel) {
		growEffect[reel].Activate(false);
	}

	public void HideAll() {
		for(int i = 0; i < growEffect.Length; i++) {
			growEffect[i].Activate(false);
		}
	}

	public void HideEnergyBG(int reel) {
		growEffect[reel].SetActiveEnergyBG(false); 
	}

	public void HideAllEnergyBG() {
		for(int i = 0; i < growEffect.Length; i++) {
			growEffect[i].SetActiveEnergyBG(false);
		}
	}

	private void PrepEffects() {
		for(int i = 0; i < growEffect.Length; i++) {
			growEffect[i].DetectAvailableSprite();
			
			// get it aligned
			growEffect[i].transform.position = new Vector3(MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(i, 1, 2).x, 
			                                               growEffect[i].transform.position.y, 
			                                               growEffect[i].transform.position.z);
		}
	}
}
