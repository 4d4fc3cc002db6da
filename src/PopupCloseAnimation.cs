/*
 * Close animation for a popup: each enable shows the background, text and button again. PlayFlash
 * optionally plays coin particles and posts UpdatePlayerStats after their start delay. It then
 * hides the popup after delayClosePopup seconds and clears bgScale and canEmitCoins.
 */
using UnityEngine;

public class PopupCloseAnimation : VaporCloseAnimation {

	[SerializeField] private float delayClosePopup = 1.6f;

	
	void OnEnable() {
		ResetCloseAnimation();
	}

	public override void ResetCloseAnimation () {
		NGUITools.SetActive(background, true);
		NGUITools.SetActive(textContents, true);
		NGUITools.SetActive(collectButton, true);
	}
	
	protected override void PlayFlash() {
		base.PlayFlash();
		
		if(canEmitCoins) { coinParticles.Play(true); Invoke("UpdateMe", coinParticles.startDelay); }

		Invoke("ClosePopup", delayClosePopup);
	}
	
	void ClosePopup() {
		gameObject.SetActive(false);
		bgScale.enabled = false;
		canEmitCoins = false;
	}

	void UpdateMe()	{
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
