/*
 * Keeps three small labels in step with the more-games bonus, redrawing on every refreshRatio
 * event between Awake and OnDestroy and again whenever the object is enabled.
 */
using UnityEngine;

public class UIMoreGamesBonusMiniLabel : MonoBehaviour
{
	public UILabel	bonusLabel;
	public UILabel	installedLabel;
    public UILabel infoLabel;
	
	void Awake()
	{
		MoreGamesBonusManager.refreshRatio += Refresh;
	}
	
	void OnEnable()
	{
		Refresh();
	}	

	void OnDestroy() 
	{
		MoreGamesBonusManager.refreshRatio -= Refresh;
	}

	#region Public Methods

    void Refresh()
    {
        if (bonusLabel)
        {
            // Thousands separators: a bonus of 1500 shows as "$1,500".
            bonusLabel.text = "$" + MoreGamesBonusManager.GetTotalBonus().ToString("#,##0");
        }

        if (installedLabel)
        {
            installedLabel.text = Localization.Localize("for_upper", "FOR") + " " + MoreGamesBonusManager.GamesInstalledRatio + " " + Localization.Localize("games_upper", "GAMES");
        }

        if (infoLabel)
        {
            infoLabel.text = "+ $"+MoreGamesBonusManager.amountPerInstall.ToString("#,##0") + " " + Localization.Localize("each_game_installed_upper", "EACH GAME INSTALLED");
        }

        // Hides the per-game line once every listed game is installed; this method never shows it
        // again.
        if (MoreGamesBonusManager.AllInstalled && infoLabel)
        {
            NGUITools.SetActive(infoLabel.gameObject, false);
        }
    }
	
	#endregion
}
