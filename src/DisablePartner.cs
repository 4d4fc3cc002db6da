/*
 * Keeps partner objects in step with this one. Whenever this object is active and reset is false,
 * Update calls Reset, which shows each partner; a partner with a FeatureCreeper is shown only if
 * its feature is unlocked. OnDisable hides the partners and clears reset, so the next active frame
 * runs Reset again.
 */
using UnityEngine;

public class DisablePartner : MonoBehaviour
{
	public	bool enablePartner = true;
	public	bool disablePartner = true;
	public	GameObject[] partnersToDisable;
	public	bool reset = false;

	// Use this for initialization
	public void Start () 
	{
		
	}
	
	// Update is called once per frame
	public void Update () {
		if (!reset) {
			Reset();
		}
	}
	
	public void OnDisable() {
		if(disablePartner)
		{
			foreach(GameObject partner in partnersToDisable)
			{
				if(partner)
					NGUITools.SetActive(partner, false);
			}
		}
		
		// Cleared even when disablePartner is false, so re-enabling always reruns Reset.
		reset = false;
	}
	
	public void Reset() {
		if(enablePartner)
		{
			foreach(GameObject partner in partnersToDisable)
			{
				if(partner) {
					
					FeatureCreeper featureCreeper = partner.GetComponent<FeatureCreeper>();
					
					bool active = false;
					
					if(featureCreeper == null) {
						active = true;
					} else {
						active = featureCreeper.IsFeatureUnlocked();
					}
						
					NGUITools.SetActive(partner, active);
				}
			}
		}
		reset = true;
	}
}
