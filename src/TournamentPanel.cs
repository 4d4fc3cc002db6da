/*
 * Builds one clickable plate per tournament entry in BlackjackApp.Data, placed in either the
 * tournament grid or the duels grid depending on the static duelMode flag. For each entry it reads
 * the name, fee, order and free flag, derives prize and XP tables from the fee, applies any active
 * specials, and passes the results to TournamentPlate.SetInfo. Created plates are tracked in a
 * list so DestroyPlates can remove them before each rebuild, and the active grid is repositioned
 * at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentPanel : MonoBehaviour
{
    private const string NAME_KEY = "name";
    private const string PRIZE_POOL_KEY = "prizePool";
    private const string FEE_KEY = "fee";
    private const string ICON_KEY = "icon";
    private const string ORDER_KEY = "order";
    private const string FREE_KEY = "free";

    public GameObject platePrefab;
    public UIGrid grid;
    public UIGrid duelsGrid;
    public TournamentDetails detailWindow;

    private const float payoutRake = 0.10f;//Payout is rake % less than the buyin

    
    public int displayCount = 6;

    /// <summary>
    /// Reassigned on every OnEnable, so it refers to the most recently enabled panel.
    /// </summary>
    public static TournamentPanel instance;
    /// <summary>
    /// Static and also read by TournamentWin after a match; OnEnable resets it to false, so duel
    /// plates only appear when CreatePlates runs after it has been set.
    /// </summary>
    [System.NonSerialized]
    public static bool duelMode = false;

    private List<TournamentPlate> plates = new List<TournamentPlate>();

    private float[] places = new float[6] { 1f, 1f, 2f, 6f, 40f, 50f };


    // This value is used to calculate prize pool using the payout table below. This is to show the player what
    // his potential prize could be.
    private float numPlayers = 100f;

    #region setup

    void OnEnable()
    {
        instance = this;

        // With no data the method returns before touching displayCount or the plates, so plates
        // from an earlier build stay as they are.
        if (BlackjackApp.Data == null)
        {
            Debug.LogError("DATA WAS NOT READY!!");
            return;
        }
        // Overwrites the inspector value, so exactly one plate is built per tournament entry.
        this.displayCount = BlackjackApp.Data.tournaments.Count;
        duelMode = false;

        CreatePlates();
    }

    public void CreatePlates()
    {
        Debug.Log("tournaments = " + displayCount);

        // Clearing first keeps the plates list limited to this build's plates.
        DestroyPlates();

        for (int i = 0; i < this.displayCount; i++)
        {
            GameObject newPlate;
            if (duelMode)
            {
                newPlate =  NGUITools.AddChild(duelsGrid.gameObject, platePrefab);
            }
            else
            {
                newPlate = NGUITools.AddChild(grid.gameObject, platePrefab);
            }

            //Used to set tournament plate info
            TournamentPlate plate = newPlate.GetComponent<TournamentPlate>();
            this.plates.Add(plate);
            plate.TD = detailWindow;

            //Get order in which places will appear on panel from BlackjackApp.Data.tournaments
            Dictionary<string, object> tourney = BlackjackApp.Data.tournaments[i];
            string name = (string)tourney[NAME_KEY];
            // Going through ToString accepts a fee or order stored as any boxed numeric type.
            float fee = float.Parse(tourney[FEE_KEY].ToString());
            int order = int.Parse(tourney[ORDER_KEY].ToString());
            // Only the presence of the free key matters; its value is never read.
            bool isFreeTournament = tourney.ContainsKey(FREE_KEY);

			// The five paid places use multipliers at indices 0, 1, 2, 4 and 10 of the shared
			// table, and the last place gets no prize.
			float[] prizePerRank = new float[]{
				Blackjack.tournamentPayoutMults[0] * fee,
				Blackjack.tournamentPayoutMults[1] * fee,
				Blackjack.tournamentPayoutMults[2] * fee,
				Blackjack.tournamentPayoutMults[4] * fee,
				Blackjack.tournamentPayoutMults[10] * fee,
                0f
             };

            // The same indices are used for XP, but the last place still earns 1 × fee.
            float[] expPerRank = new float[]{
                Blackjack.tournamentExpMults[0] * fee,
                Blackjack.tournamentExpMults[1] * fee,
                Blackjack.tournamentExpMults[2] * fee,
                Blackjack.tournamentExpMults[4] * fee,
                Blackjack.tournamentExpMults[10] * fee,
                1f * fee
             };

            if (SpecialsManager.IsActive(SpecialsManager.double_xp_tournament))
            {
                for (int j = 0; j < expPerRank.Length; j++)
                {
                    expPerRank[j] *= 2f;
                }
            }

            // The XP specials stack, so with both active every XP entry is multiplied by 20.
            if (SpecialsManager.IsActive(SpecialsManager.ten_xp_top_tournament))
            {
                for (int j = 0; j < expPerRank.Length; j++)
                {
                    expPerRank[j] *= 10f;
                }
            }
                        
            // Calculated based which has rake subtracted.
			float preDistributedPrizePool = numPlayers * (float)fee * (1f - payoutRake);
			// For a non-duel fee of 100, the prize pool is 100 × 100 × 0.9 = 9000, and the XP pool
			// is the sum of expPerRank.
			float expPool = GetExpPool(expPerRank);

			float numPlayersForDisplay = numPlayers;
            // Duel mode replaces every table with a two-player version and discards the XP tables
            // built above, so the XP specials do not change duel plates. A fee of 100 gives a pool
            // of floor(100 × 1.9) = 190 for first place, XP of 200 and 100, and an XP pool of 300.
            if (duelMode)
            {
                numPlayersForDisplay = 2;
                name = name.Replace("Tournament", Localization.Localize("duel",string.Empty));
                preDistributedPrizePool = Mathf.Floor(fee * (2f - payoutRake));
				prizePerRank = new float[]{
					preDistributedPrizePool,
					0f
				};
                expPool = Mathf.Floor(fee * (3f));
                expPerRank = new float[] { fee * 2, fee };
            }
            else
            {
                name = name.Replace("Tournament", Localization.Localize("tournament",string.Empty));
            }

            // The discount comes after the prize and XP values are computed, so only the buy-in
            // passed to the plate is halved.
            if (SpecialsManager.IsActive(SpecialsManager.half_price_tournament))
            {
                fee *= 0.5f;
            }
            
			//Init tournament plates with tournament details
			plate.SetInfo(name.ToString(), numPlayersForDisplay, preDistributedPrizePool, expPool, fee,
			              prizePerRank, expPerRank, isFreeTournament);


            //Set place of plate in grid according to settings from BlackjackApp File
            newPlate.name = order + "_tournament";
            
        }

        StartCoroutine (WaitAndRepositionGrid());


    }

    private IEnumerator WaitAndRepositionGrid()
    {


        // Unity destroys objects only after the current update, so waiting lets the old plates
        // leave the grid before Reposition lays out the new ones.
        yield return new WaitForEndOfFrame();

        if (duelMode)
        {
            duelsGrid.Reposition(false);
        }
        else
        {
            grid.Reposition(false);
        }
        

    }

    /// <summary>
    /// Sums every entry; for example, {200, 100} gives 300.
    /// </summary>
    private float GetExpPool(float[] expTable)
    {
        float output = 0f;

        for (int i = 0; i < expTable.Length; i++)
        {
            output += expTable[i];
        }

        return output;
    }


    #endregion

    #region clear
    public void DestroyPlates()
    {
        // Destroys each plate's GameObject and then empties the list; an empty list is left as is.
        if(plates.Count>0)
        {
            for (int i = 0; i < plates.Count; i++)
            {
                GameObject plate = plates[i].gameObject;
                Destroy(plate);
            }
            plates.Clear();
        }
    }
    #endregion




}
