/*
 * Holds game-wide static state: a simulated tournament, the double-up card game, scene detection,
 * bonus-spin setup and autospin forwarding to the SlotsEngine singleton. In tournament mode, Start
 * fills a table with the player and 99 generated opponents. Each tournament spin then calls
 * playedTournamentSpin, which adds the opponents' scores and re-sorts the table. When the last
 * tournament token is used, the player's index in the sorted table picks the payout and experience
 * multipliers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlotsLiteGame : MonoBehaviour
{
	public class TourneyPlayer : IComparable
	{
		public int id;
		public decimal score;
		
		public TourneyPlayer(int i, decimal s)
		{
			this.id = i;
			this.score = s;
		}
		
		/// <summary>
		/// Higher scores sort first; equal scores fall back to ascending id, so the player's id of
		/// -1 wins every tie with an opponent.
		/// </summary>
		public int CompareTo(object obj)
		{
			if ((obj as SlotsLiteGame.TourneyPlayer).score == this.score)
			{
				return this.id - (obj as SlotsLiteGame.TourneyPlayer).id;
			}
			return (obj as SlotsLiteGame.TourneyPlayer).score.CompareTo(this.score);
		}
	}
	
	private SlotsEngine slotsEngine;
	public  static string levelName;
	public  static string lastSceneLoaded = null;
	public  static bool   playing_miniGame = false;
	public  static int    double_xp_spins = 0;
	public  static string numberFormat = "#,##0";
	public  static int    levelNo = 0;
	public  static bool   progressiveJackPot = false;
	
	public static int jackpotSeed = 1234567;
	public static System.Random rand = new System.Random();
	public static bool tournamentMode = false;
	public static bool wasPlayingTournamentMode = false;
	public static int tournamentSpins = 0;
	private static string tournamentName = string.Empty;
	/// <summary>
	/// Includes the player, so initTournamentSystem adds this count minus one opponents.
	/// </summary>
	public static int tournamentTotalPlayers = 100;
	public static SlotsLiteGame.TourneyPlayer tournamentPlayer = new SlotsLiteGame.TourneyPlayer(-1, new decimal(0));
	
	private static List<SlotsLiteGame.TourneyPlayer> tournamentPlayers = new List<SlotsLiteGame.TourneyPlayer>();
	/// <summary>
	/// Indexed by place, with 0 the winner, which earns 25 times the buy-in; both tables hold 50
	/// entries, and places beyond them earn nothing.
	/// </summary>
	public static decimal[] tournamentPayoutMults = new decimal[50]{
		25m, 15m, 11m, 11m, 3m, 3m, 3m, 3m, 3m, 3m,
		0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m,
		0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m,
		0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m,
		0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m, 0.25m};
	public static decimal[] tournamentExpMults = new decimal[50]{
		5m, 4m, 3m, 3m, 2m, 2m, 2m, 2m, 2m, 2m,
		1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m,
		1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m,
		1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m,
		1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m, 1.5m};
	private static int tournamentMinPlace = tournamentTotalPlayers;
	public static decimal tournamentBuyin = new decimal(0);
	
	public enum GameScenes {mainMenu, game, other};
	public static GameScenes currentScene 
	{
		get
		{
			//Only check for whether the scene is anything specific enough to require being not in the "other" buckets.
			if (Application.loadedLevelName.ToLower().Contains("_mainmenu"))
			{
				return GameScenes.mainMenu;
			}
			if (Application.loadedLevelName.ToLower().Contains("_game"))
			{
				return GameScenes.game;
			}
			return GameScenes.other;
		}
	}
	
	public class DubZilch 
	{
		/// <summary>
		/// Each suit is its own bit; BLACK and RED each cover two of the four suits, so a colour
		/// guess matches more draws than a suit guess.
		/// </summary>
		public static int SPADE = (1<<0);
		public static int HEART = (1<<1);
		public static int CLUB = (1<<2);
		public static int DIAMOND = (1<<3);
		public static int BLACK = (SPADE | CLUB);
		public static int RED = (HEART | DIAMOND);			
		public static bool cheat = false;
		public static decimal last_awarded_amount = new decimal(0);
		public static List<int> cardList = new List<int>();
		public static int cardDrawn = 0;
		public static decimal winLoss = new decimal(0);
		
		public static void draw(int choice)
		{
			// With nothing to stake, no card is drawn and nothing is recorded.
			if (SlotsLiteGame.DubZilch.last_awarded_amount == new decimal(0))
			{
				return;
			}
			else
			{
				SlotsLiteGame.DubZilch.cardDrawn = 1 << RandomSet.singleInRange(0,3);
				if (SlotsLiteGame.DubZilch.cheat)
				{
					// With cheat on, the drawn value equals the guess, so the XOR check below is
					// always zero and any guess pays four times.
					SlotsLiteGame.DubZilch.cardDrawn = choice;
				}
				SlotsLiteGame.DubZilch.cardList.Add(SlotsLiteGame.DubZilch.cardDrawn);
				// A matching colour doubles the stake, and an exact suit match doubles it again.
				// Example: a stake of 50 guessing RED pays 100 when HEART is drawn; guessing HEART
				// pays 200; a miss zeroes the stake. winLoss only changes on a win.
				if ((choice & SlotsLiteGame.DubZilch.cardDrawn) != 0)
				{
					SlotsLiteGame.DubZilch.winLoss = SlotsLiteGame.DubZilch.last_awarded_amount * new decimal(2);

					if ((choice ^ SlotsLiteGame.DubZilch.cardDrawn) == 0)
					{
						SlotsLiteGame.DubZilch.winLoss *= new decimal(2);
					}
					SlotsLiteGame.DubZilch.last_awarded_amount = SlotsLiteGame.DubZilch.winLoss;
				}
				else
				{
					SlotsLiteGame.DubZilch.last_awarded_amount = new decimal(0);
				}
			}
			return;
		}
	
		public static void CheatToggle()
		{
			if (!SlotsLiteGame.DubZilch.cheat)
			{
				SlotsLiteGame.DubZilch.cheat = true;
			}
			else
			{
				SlotsLiteGame.DubZilch.cheat = false;
			}	
			return;
		}
	}
	
	public static int numberOfBonusSpins
	{
		get
		{
			return 5;
		}
	}
	
	public static bool useMetricDisplay
	{
		get
		{
			if (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.Shakespeare)
			{
				return true;
			}
			return false;
		}
	}
	
	public void Awake()
	{
		lastSceneLoaded = Application.loadedLevelName;
		if (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.SlotsHeaven)
		{
			//nothing to change
			numberFormat = "#,##0";
		}
		if (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.Shakespeare)
		{
			//nothing to change
			numberFormat = "#,##0";
		}
		
		// The theme is looked up by the game's enum name as a string.
		GameColorTheme.LoadGameColorTheme(SlotsLiteConstants.getGame().ToString());
		
		LoadingDialogPlugin.hide();
	}
	
	public void Start()
	{
		this.slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		// A scene that loads with tournamentMode set rebuilds the opponent table from scratch.
		if (tournamentMode)
		{
			initTournamentSystem();
		}
	}
	
	public static void StartAutoSpin()
	{
		// Listeners hear the notification before the engine's autospin flag is set and the first
		// spin starts.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnAutoSpinStart");
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.PlayerToggleAutospinButton(true);
		TrackAutoSpin(true);
	}
	
	public static void TrackAutoSpin(bool started)
	{
		return;
	}
	
	public static void StopAutoSpin()
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.PlayerToggleAutospinButton(false);
		TrackAutoSpin(false);
		return;
	}
	
	public static void InitBonusSpins()
	{
		// Five BONUS tokens at bet level 1, with winnings capped at 5 × 200 = 1000.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.ActivateBonusSpins(
			SlotsLiteGame.numberOfBonusSpins, new decimal(1), new decimal(SlotsLiteGame.numberOfBonusSpins * 200)
		);
	}
	
	private static void initTournamentSystem()
	{	
		SlotsLiteGame.tournamentPlayers.Clear();
		// The shared tournamentPlayer object is added first; opponents get ids 0 to 98, so every
		// id in the table is distinct.
		SlotsLiteGame.tournamentPlayers.Add(SlotsLiteGame.tournamentPlayer);

		//Fill in each bot
		for (int i = 0; i < (SlotsLiteGame.tournamentTotalPlayers - 1); i++)
		{
			SlotsLiteGame.tournamentPlayers.Add(new SlotsLiteGame.TourneyPlayer(i, new decimal(0)));
		}
		
		SlotsLiteGame.activateTourneyWithCurrentLevel();
	}
	
	public static void activateTourneyWithCurrentLevel()
	{
		activateTournamentMode(Localization.Localize(LevelManager.currentLevelName, string.Empty));
	}
	
	public static void activateTournamentMode(string name)
	{
		Debug.Log("activateTournamentMode");
		tournamentName = name;
		// Only the player's score is reset here; opponents keep the scores they had when
		// initTournamentSystem created them.
		tournamentPlayer.score = new decimal(0);
		updateTourneyTable();
	}
	
	// Each generated opponent plays the spin too; after the last of the tournament's spins the player's place pays
	// its payout and experience, shown in the results window.
	public static void playedTournamentSpin()
	{
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		foreach (SlotsLiteGame.TourneyPlayer player in tournamentPlayers)
		{
			if (player != tournamentPlayer)
			{
				player.score += machine.RunOpponentTournamentSpin();
			}
		}
		updateTourneyTable();
		// Tokens remaining means the tournament is not over yet, so no result is given.
		if (machine.GetTokenCount(SlotMachine.SpinType.TOURNAMENT) > 0)
		{
			return;
		}
		tournamentSpins = 0;
		// After the sort, the index is the place counted from 0; the popup shows place + 1.
		int place = tournamentPlayers.IndexOf(tournamentPlayer);
		decimal exp = getTournamentExp(place);
		PlayerScore.Instance.AddExp(exp);
		ConnectionlessPopupManager.EnableWindow<TournamentWin>().SetInfo((float)getTournamentPayout(place), place + 1, (int)exp);
	}
	
	// What a place (0 is the first) pays: the buy-in times its multiplier; places past the table pay nothing.
	public static decimal getTournamentPayout(int index)
	{
		if (index >= tournamentPayoutMults.Length)
		{
			return new decimal(0);
		}
		return tournamentBuyin * tournamentPayoutMults[index];
	}
	
	// The experience a place earns: what spending the buy-in earns, times the place's multiplier.
	public static decimal getTournamentExp(int index)
	{
		if (index >= tournamentExpMults.Length)
		{
			return new decimal(0);
		}
		// Floor drops any fractional experience, e.g. 10.4 × 1.5 = 15.6 gives 15.
		return Math.Floor(tournamentBuyin * Economy.xpThrottle * tournamentExpMults[index]);
	}
	
	private static void updateTourneyTable()
	{
		// List.Sort calls TourneyPlayer.CompareTo; because ids are unique, the order is fully
		// determined even for equal scores.
		tournamentPlayers.Sort();
	}
}
