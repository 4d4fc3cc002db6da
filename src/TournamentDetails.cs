/*
 * Fills a tournament's detail panel through SetInfo, writes per-rank credit and XP prizes when the
 * panel is enabled, and starts tournament play in the blackjack game. SetInfo stores the prize
 * arrays that OnEnable reads later, so prizes appear only if SetInfo has run before an enable.
 */
using UnityEngine;

public class TournamentDetails : MonoBehaviour {
	private float buyIn;
	private float players;
	private float[] prizePerRank;
	private float[] expPerRank;
	private bool free;
	public Blackjack blackjack;

	public UILabel nameLabel;
	public UILabel buyinLabel;
	public UILabel playersLabel;
	public GameObject tournamentPanelUI;
	public TournamentWin tournamentWin;

	private string spriteName = string.Empty;
	private string tournamentName = string.Empty;

	public int displayCount					= 4;
	public UILabel[] creditLabels			= new UILabel[4];
	public UILabel[] xpLabels				= new UILabel[4];
	void OnEnable(){
		if (prizePerRank != null) {
			SetPrizes ();
		}
	}

	public void SetInfo(string tourneyName,
	                    float numPlayers,
	                    float buyInCost,
	                    float[] prizes,
		                float[] exp,
	                    bool isFree){
		tournamentName 					= tourneyName;
		nameLabel.text 					= tournamentName;

		buyIn							= buyInCost;
		buyinLabel.text					= isFree? Localization.Localize("free!", string.Empty) : buyIn.ToString("#,##0");
		prizePerRank 					= prizes;
		expPerRank 						= exp;
		players							= numPlayers;
		playersLabel.text				= players.ToString();
		free							= isFree;

		// duel ON
		if (TournamentPanel.duelMode) {
			// Duel mode hides the prize rows from index 2 upward and leaves the first two; each
			// row is the grandparent object of its credit label.
			for (int i=2; i<displayCount; i++) {
				NGUITools.SetActive(creditLabels[i].transform.parent.parent.gameObject, false);
			}
		}else {
			for (int i=0; i<displayCount; i++) {
				NGUITools.SetActive(creditLabels[i].transform.parent.parent.gameObject, true);
			}
		}
		
	}

	public void PlayTournament(){
		CameraManager.Instance.EnableCamerasExcept (Camera.current, .3f, transform.root.gameObject);
		// The buy-in is cut to an int both for play and for the free-tournament lookup.
		blackjack.activateTournamentMode ((int)buyIn, tournamentName, BlackjackApp.Data.IsTournamentFree ((int)buyIn));
		NGUITools.SetActive (gameObject, false);
	}

	private void SetPrizes(){
		for (int i=0; i<displayCount; i++) {
			// Ranks past the end of either array get blank labels; with three prizes and
			// displayCount 4, the fourth row is empty.
			creditLabels [i].text = i < prizePerRank.Length? prizePerRank[i].ToString("#,##0") : string.Empty;
			xpLabels [i].text = i < expPerRank.Length? expPerRank[i].ToString("#,##0") : string.Empty;
		}
	}
}
