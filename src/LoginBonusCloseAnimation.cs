using UnityEngine;

/// <summary>
/// The login bonus window's close: after the flash, coins fly when there was a bonus, and the
/// window (the BonusCollectPopUp above it) closes after delayClosePopup.
/// </summary>
public class LoginBonusCloseAnimation : VaporCloseAnimation
{
	[SerializeField] private float delayClosePopup = 1.6f;

	private void OnEnable()
	{
		ResetCloseAnimation();
	}

	protected override void PlayFlash()
	{
		base.PlayFlash();
		if (canEmitCoins && coinParticles != null)
		{
			coinParticles.Play(true);
		}
		NGUITools.FindInParents<BonusCollectPopUp>(gameObject).DelayDeactivateWindow(delayClosePopup);
	}
}
