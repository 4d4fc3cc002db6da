/*
 * Switches the shared duel flag on click and rebuilds the tournament panel plates when one exists.
 */
using UnityEngine;

public class DuelModeButton : MonoBehaviour {
	public bool isDuelButton = true;

	public void OnClick () {
		Debug.Log("DUEL BUTTON "+isDuelButton);
		TournamentPanel.duelMode = isDuelButton;
		if (TournamentPanel.instance != null)
			TournamentPanel.instance.CreatePlates();
	}
}
