using UnityEngine;

/// <summary>
/// The window GameControlUI opens when the power bar is full. Activate (its activate button sends
/// OnActivate) starts power mode at the window's multiplier: the bar shows again, pulsing, and drains
/// with each spin. Later (OnLater) keeps the charge and shows the power-spin button instead, which
/// opens this window again.
/// </summary>
public class PowerSpinActivateChoice : MonoBehaviour
{
	public int multiplier = 2;

	private void OnActivate()
	{
		SlotsEngine engine = SlotsEngine.Instance;
		engine.ActivatePowerupMode(multiplier);
		if (engine.power_up_active)
		{
			GameControlUI.Instance.ShowPowerUpButton(false);
			GameControlUI.Instance.OnPowerUpStart();
			GameControlUI.Instance.PlayReelGlowEffect(true);
			NotificationCenter.DefaultCenter.PostNotification(this, "OnPowerUpActivated");
		}
		NGUITools.SetActive(gameObject, false);
	}

	private void OnLater()
	{
		GameControlUI.Instance.ShowPowerUpButton(true);
		NGUITools.SetActive(gameObject, false);
	}
}
