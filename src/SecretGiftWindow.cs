using UnityEngine;

/// <summary>
/// Shows the secret credit bonus that Economy sets aside at some level-ups, and grants it on collect.
/// </summary>
public class SecretGiftWindow : MonoBehaviour
{
	[SerializeField] private UILabel amountLabel;

	private void OnEnable()
	{
		amountLabel.text = Economy.secretCreditBonus.ToString(Game.intFormat);
	}

	//called from the collect button
	private void Collect()
	{
		if (Economy.awardSecretCreditBonus)
		{
			Economy.awardSecretCreditBonus = false;
			App.Player.AddCredits(Economy.secretCreditBonus);
			Economy.resetSecretBonusContrib();
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		NGUITools.SetActive(gameObject, false);
	}
}
