/*
 * Debug panel that rewrites the inherited info list every frame with the engine's and machine's
 * current values. These include the last reel symbols, bet and line selections, prices, engine
 * states and the winnings multiplier. At Start it hides the inherited label, caches the
 * SlotsEngine singleton and adds a red error entry when more than one SlotsEngine exists.
 * Five-star machines also get their locked free-spin stars printed as JSON.
 */
using UnityEngine;

public class DebugSlotsEngine : DebugInfoPanel
{
	SlotsEngine slotsEngine;
    int slotsEnginesCount;
    FiveStarSlotMachine fiveStarSlotMachine;

    void Start()
    {
        NGUITools.SetActive(label.gameObject, false);
        slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
        // Counted separately because the singleton accessor yields only one instance; a count
        // above one is flagged in red.
        slotsEnginesCount = FindObjectsOfType<SlotsEngine>().Length;
        if (slotsEnginesCount > 1)
        {
            AddInfo("ERROR", "[ff2222]" + slotsEnginesCount.ToString() + " SlotsEngine(s) found.[-]", true);
        }

        // The five-star cast is cached once here, and Update reads it only when the machine type
        // is FiveStar.
        if (slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
        {
            fiveStarSlotMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as FiveStarSlotMachine;
        }
    }

    void Update()
    {
        UpdateInfo("lastResults: ", LastSlotResults(), false);
		UpdateInfo("spinType: ", slotsEngine.machine.spinType.ToString(), true);
		UpdateInfo("NextToken: ", slotsEngine.machine.NextToken().ToString()+"\n", true);
		UpdateInfo("lineLevelSelection: ", slotsEngine.machine.lineLevelSelection.ToString(), true);
		UpdateInfo("betLevelSelection: ", slotsEngine.betLevelSelection.ToString(), true);
		UpdateInfo("currentPlayPrice: ", slotsEngine.machine.currentPlayPrice.ToString()+"\n", true);
		UpdateInfo("machine.type: ", slotsEngine.machine.type.ToString(), true);
		UpdateInfo("machinePrice: ", slotsEngine.machinePrice.ToString(SlotsLiteGame.numberFormat)+"\n", true);
        UpdateInfo("OVERLAY: ", slotsEngine.HasState(SlotsEngine.State.OVERLAY).ToString(), true);
        UpdateInfo("AUTOSPIN: ", slotsEngine.HasState(SlotsEngine.State.AUTOSPIN).ToString(), true);

        if (slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
        {
            UpdateInfo("locked:\n", PrettyPrint.printJSON(fiveStarSlotMachine.freespinStarsLocked, false), true);
        }
        
        UpdateInfo("machine.creditWinningsMult: ", slotsEngine.machine.creditWinningsMult.ToString()+"x\n", true);

        // Repositioning after all updates lays out any entries that were added this frame.
        table.Reposition();
    }

    string LastSlotResults()
    {

        string symbolList = "\n";
        // Lists symbols row by row with reels as columns; for example, 3 rows by 5 reels give a
        // leading newline and then 3 lines of 5 symbols, each followed by three spaces.
        for (int r = 0; r < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows; r++)
        {
            for (int c = 0; c < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels; c++)
            {

                symbolList += MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(c, r) + "   ";
            
            }
            symbolList += "\n";
        }
        return symbolList;
    }
}
