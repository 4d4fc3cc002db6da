using UnityEngine;
using System.Collections.Generic;

public class TournamentHUD : MonoBehaviour {
	public Ordinal ordinalLabel;
	public UILabel handsLabel;
	public UILabel chipsLabel;
	public UILabel placeRankLabel;
	public UILabel placeLabel;
	public Color otherPlayersColor = Color.green;
	public Color mainPlayerColor = Color.red;
	public int displayCount = 8;
	public GameObject holderPrefab;

	public UIGrid grid;

	private List<TournamentPlayerHolder> playerHolders = new List<TournamentPlayerHolder>();
	void Awake(){
		CreatePlayerHolders ();
	}

	/// <summary>
	/// Create the boxes that hold the players positions, chip amounts, and sets the colors.
	/// </summary>
	public void CreatePlayerHolders(){
		if( TournamentPanel.duelMode )
			return;

		for( int i=0; i<displayCount; i++){
			GameObject holder = NGUITools.AddChild(grid.gameObject, holderPrefab);
			holder.transform.localScale = new Vector3(.9f, .9f, .9f);
			holder.name = i+"_tournamentPlayer";
			TournamentPlayerHolder tph = holder.GetComponent<TournamentPlayerHolder>();
			tph.SetSlot(i+1);
			playerHolders.Add( tph );
		}
		grid.Reposition(false);
	}

	/// <summary>
	/// This is called by Tournament.cs, every time the player, plays a hand. It redefines
	/// the positions of all players and the player-chip amounts.
	/// </summary>
	/// <param name="positions">Positions.</param>
	/// <param name="chipAmounts">Chip amounts.</param>
	/// <param name="mainPlayerPosition">Main player position.</param>
	/// <param name="mainPlayerChips">Main player chips.</param>
	public void SetEveryPositionAndChips(int[] positions, decimal[] chipAmounts, int mainPlayerPosition, decimal mainPlayerChips ){
		if( TournamentPanel.duelMode ){
			NGUITools.SetActive(placeRankLabel.gameObject, false);
			NGUITools.SetActive(ordinalLabel.gameObject, false);
			if(placeLabel) NGUITools.SetActive(placeLabel.gameObject, false);
			chipsLabel.text =  mainPlayerChips.ToString("#,##0");
			return;
		}else{
			NGUITools.SetActive(placeRankLabel.gameObject, true);
			NGUITools.SetActive(ordinalLabel.gameObject, true);
			if(placeLabel) NGUITools.SetActive(placeLabel.gameObject, true);
		}
		Debug.Log(positions.Length+","+playerHolders.Count);
		if( positions.Length == playerHolders.Count ){
			for( int i=0; i<positions.Length; i++){
				//if position has changed, play the update glow animation
				if (playerHolders[i].positions != positions[i]) {
					playerHolders[i].PlayUpdateGlow();
				}
				if(positions[i] > 0){
					playerHolders[i].SetInfo(positions[i], chipAmounts[i].ToString("#,##0"), otherPlayersColor);
					playerHolders[i].slotNumber.color = Color.white;
					playerHolders[i].PlayerGlowSetActive(false);
				}else{
					playerHolders[i].SetInfo(positions[i], chipAmounts[i].ToString("#,##0"), mainPlayerColor);
					playerHolders[i].slotNumber.color = Color.yellow;
					playerHolders[i].PlayerGlowSetActive(true);
				}
			}
			chipsLabel.text =  mainPlayerChips.ToString("#,##0");
			placeRankLabel.text = mainPlayerPosition.ToString();
			ordinalLabel.SetOrdinalString(mainPlayerPosition);
		}else{
			Debug.LogError("Positions.Length ("+positions.Length+") do not match the playerChipLabel.Length ("+playerHolders.Count+")");
		}
	}

	/// <summary>
	/// Sets the amount of hands label.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void SetHands(int amount){
		handsLabel.text = amount.ToString()+"/10";
	}
}
