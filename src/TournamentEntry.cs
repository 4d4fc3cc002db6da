using UnityEngine;

/// <summary>
/// The lobby's tournament plate: a tap enters the tournament on its machine, for its buy-in and with its
/// number of spins.
/// </summary>
public class TournamentEntry : MonoBehaviour
{
	public string levelName;
	public decimal buyIn;
	public int spins;

	void OnClick()
	{
		SlotsLiteGame.tournamentBuyin = buyIn;
		SlotsLiteGame.tournamentSpins = spins;
		ButtonLevelLoader.LaunchTournamentSlot(levelName, buyIn, false);
	}
}
