/*
 * Runs a chest-picking bonus screen for the active slot machine. The player opens a prize chest,
 * then a spin chest and/or a multiplier ("odds") chest depending on the machine, and the result is
 * submitted to FreeSpinUI. OnEnable caches the machine, and Initialize rebuilds and resets the
 * three chest grids and shows only the prize group. Each chest click reaches a Reveal*Chest method
 * through Instance, and the method schedules the next step by method name with Invoke. The two
 * selection flags gate OnComplete, which closes the window.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIBattleArena : MonoBehaviour {

    public enum E_MODE { KNIGHTS, PYRAMID, ATLANTIS, CHICKEN };
    /// <summary>
    /// Set in Initialize from the machine type. It decides which machine fields the Get* methods
    /// read and which group follows the prize pick.
    /// </summary>
    E_MODE arenaMode;

    public UILabel knightsOddsLabel;
    public UILabel oddsLabel;
    public GameObject prizeGroup;
    public GameObject oddsGroup;
    public GameObject spinGroup;
    public GameObject arenaChestPrefab;
    /// <summary>
    /// Reused across enables; a chest's position in its list is the index its button reports back.
    /// </summary>
    public List<UIArenaChest> prizeChests = new List<UIArenaChest>();
    public List<UIArenaChest> oddsChests = new List<UIArenaChest>(); 
    public List<UIArenaChest> spinChests = new List<UIArenaChest>();

    public UICenterableGrid oddsGrid;
    public UICenterableGrid prizeGrid;
    public UICenterableGrid spinGrid;

    public Color disableColor = Color.gray;

    /// <summary>
    /// Index of the picked chest per group, -1 until a pick is made. Reset in Initialize, and must
    /// be stored before the matching Set*Values call.
    /// </summary>
    int prizeSelected = -1;
    int multiSelected = -1;
    int spinSelected = -1;

    /// <summary>
    /// OnComplete closes the window only when both are true. Modes without a multiplier pick set
    /// oddSelectionMade directly in RevealOtherPrizes.
    /// </summary>
    bool oddSelectionMade = false;
    bool prizeSelectionMade = false;

    private static UIBattleArena instance = null;
    /// <summary>
    /// Located in the scene on first read and cached; chests call back through it.
    /// </summary>
    public static UIBattleArena Instance {
        get {
            if (instance == null) {
                instance = (UIBattleArena)FindObjectOfType(typeof(UIBattleArena));
            }
            return instance;
        }
    }

    SlotsEngine slotsEngine;
    KnightSlotMachine knightMachine;
    PyramidSlotMachine pyramidMachine;
    AtlantisSlotMachine atlantisMachine;
    ChickenSlotMachine chickenMachine;

    /// <summary>
    /// Each "as" cast gives null unless the engine's machine is of that class, so only the field
    /// matching the current machine is usable. The Get* methods choose a field by arenaMode, which
    /// must agree with it.
    /// </summary>
    void OnEnable() {
        slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
        knightMachine = slotsEngine.machine as KnightSlotMachine;
        pyramidMachine = slotsEngine.machine as PyramidSlotMachine;
        atlantisMachine = slotsEngine.machine as AtlantisSlotMachine;
        chickenMachine = slotsEngine.machine as ChickenSlotMachine;
        Initialize();
    }
    void Initialize() {
        arenaMode = SetMode(slotsEngine.machine.type);

        prizeSelected = -1;
        multiSelected = -1;
        spinSelected = -1;
        
        oddsLabel.text = string.Empty;

        prizeSelectionMade = false;
        oddSelectionMade = false;

        // One chest per alternative value plus one for the real result, e.g. four other prizes
        // give five prize chests.
        CreateChests(GetOtherBonusPrizes().Length + 1, prizeGrid.gameObject, prizeChests);
        PrepareChests(prizeChests, UIArenaChest.ArenaChestType.PRIZE);
        prizeGrid.maxPerLine = MaxPerLineForPrize;
        prizeGrid.Reposition();

        CreateChests(GetOtherSpinCounts().Length + 1, spinGrid.gameObject, spinChests);
        PrepareChests(spinChests, UIArenaChest.ArenaChestType.SPIN);
        spinGrid.maxPerLine = MaxPerLineForSpin;
        spinGrid.Reposition();

        CreateChests(GetOtherBonusMultis().Length + 1, oddsGrid.gameObject, oddsChests);
        PrepareChests(oddsChests, UIArenaChest.ArenaChestType.ODDS);
        oddsGrid.maxPerLine = MaxPerLineForMultiplier;
        oddsGrid.Reposition();

        // Only the prize group is visible at start; SwitchToOdds and SwitchToSpins show the others
        // later.
        NGUITools.SetActive(prizeGroup, true);
        NGUITools.SetActive(oddsGroup, false);
        NGUITools.SetActive(spinGroup, false);
    }

    /// <summary>
    /// Returns early when the list already holds count chests, so re-enabling reuses the instances.
    /// Otherwise count new children are instantiated from the prefab under group and appended.
    /// </summary>
    void CreateChests(int count, GameObject group, List<UIArenaChest> list) {
        if (list.Count == count)
            return;

        for (int i = 0; i < count; i++) {
            GameObject obj = NGUITools.AddChild(group, arenaChestPrefab);
            UIArenaChest chestSquare = obj.GetComponent<UIArenaChest>();

            list.Add(chestSquare);
        }
    }
    /// <summary>
    /// Returns each chest to its closed look (sprite shown, label hidden, white text, clickable)
    /// and gives it its type and list index.
    /// </summary>
    void PrepareChests(List<UIArenaChest> list, UIArenaChest.ArenaChestType type) {
        for (int i = 0; i < list.Count; i++) {
            list[i].numberLabel.color = Color.white;
            NGUITools.SetActive(list[i].chestSprite.gameObject, true);
            NGUITools.SetActive(list[i].numberLabel.gameObject, false);
            list[i].buttonCollider.enabled = true;
            list[i].SetButton(type, i);
        }
    }

    /// <summary>
    /// Machine types not listed fall back to KNIGHTS.
    /// </summary>
    E_MODE SetMode(SlotMachine.MachineType reelSet) {
        switch (reelSet) {
            case SlotMachine.MachineType.Knight:
                return E_MODE.KNIGHTS;
            case SlotMachine.MachineType.Pyramid:
                return E_MODE.PYRAMID;
            case SlotMachine.MachineType.AtlantisCity:
                return E_MODE.ATLANTIS;
            case SlotMachine.MachineType.Chicken:
                return E_MODE.CHICKEN;
        }
        return E_MODE.KNIGHTS;
    }

    /// <summary>
    /// Runs after each group's reveal. It closes the window only once both picks are done, 1.5 s
    /// later, so the revealed values stay on screen.
    /// </summary>
    void OnComplete() {
        if (prizeSelectionMade && oddSelectionMade) {
            Invoke("CloseWindow", 1.5f);
        }
    }

    /// <summary>
    /// Submits the arena result and hides this window; the next OnEnable runs Initialize again.
    /// </summary>
    void CloseWindow() {
        MonoSingleton<FreeSpinUI>.Instance.SubmitBattleArena();
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Values fed to each grid's maxPerLine. Only the pyramid prize grid gets a nonzero value (3);
    /// every other mode and grid gets 0.
    /// </summary>
    int MaxPerLineForSpin {
        get {
            switch (arenaMode) {
                case E_MODE.PYRAMID:
                    return 0;
            }
            return 0;
        }
    }
    int MaxPerLineForPrize {
        get {
            switch (arenaMode) {
                case E_MODE.KNIGHTS:
                    return 0;
                case E_MODE.PYRAMID:
                    return 3;
                case E_MODE.ATLANTIS:
                    return 0;
                case E_MODE.CHICKEN:
                    return 0;
            }
            return 0;
        }
    }
    int MaxPerLineForMultiplier {
        get {
            switch (arenaMode) {
                case E_MODE.KNIGHTS:
                    return 0;
                case E_MODE.PYRAMID:
                    return 0;
            }
            return 0;
        }
    }
    /// <summary>
    /// The real prize the player wins: chicken machines read bonusPrize, the others freegamePrize.
    /// </summary>
    decimal GetBonusPrize() {
        switch (arenaMode) {
            case E_MODE.KNIGHTS:
                return knightMachine.freegamePrize;
            case E_MODE.PYRAMID:
                return pyramidMachine.freegamePrize;
            case E_MODE.ATLANTIS:
                return atlantisMachine.freegamePrize;
            case E_MODE.CHICKEN:
                return chickenMachine.bonusPrize;
        }
        return 0;
    }
    /// <summary>
    /// Decoy prizes shown on unpicked chests; their count also sizes the prize grid.
    /// </summary>
    decimal[] GetOtherBonusPrizes() {
        switch (arenaMode) {
            case E_MODE.KNIGHTS:
                return knightMachine.freegameOtherPrizes;
            case E_MODE.PYRAMID:
                return pyramidMachine.freegameOtherPrizes;
            case E_MODE.ATLANTIS:
                return atlantisMachine.freegameOtherPrizes;
            case E_MODE.CHICKEN:
                return chickenMachine.bonusOtherPrizes;
        }
        return new decimal[4];
    }
    /// <summary>
    /// The picked chest gets the real prize, and the rest take the other prizes in list order. With
    /// four others and prizeSelected = 2, chests 0, 1, 3 and 4 show others[0..3] and chest 2 shows
    /// the real prize, so the chest count must not exceed the other-prize count plus one.
    /// </summary>
    void SetPrizeValues() {
        decimal[] otherPrizes = GetOtherBonusPrizes();
        int count = 0;
        for (int i = 0; i < prizeChests.Count; i++) {
            if (i != prizeSelected) {
                prizeChests[i].numberLabel.text = otherPrizes[count].ToString(Game.numberFormat);
                count++;
            }
            else {
                prizeChests[i].numberLabel.text = GetBonusPrize().ToString(Game.numberFormat);
            }
        }
    }

    /// <summary>
    /// Only knight and pyramid machines have a multiplier. Other modes get 0 here and four zeros
    /// from GetOtherBonusMultis, which still builds five odds chests.
    /// </summary>
    decimal GetBonusMulti() {
        switch (arenaMode) {
            case E_MODE.KNIGHTS:
                return knightMachine.colosseumMult;
            case E_MODE.PYRAMID:
                return pyramidMachine.freegameMult;
        }
        return 0;
    }
    int[] GetOtherBonusMultis() {
        switch (arenaMode) {
            case E_MODE.KNIGHTS:
                return knightMachine.colosseumOtherMults;
            case E_MODE.PYRAMID:
                return pyramidMachine.freegameOtherMults;
        }
        return new int[4];
    }
    /// <summary>
    /// Uses the same fill scheme as SetPrizeValues with an "x" prefix. The real multiplier is also
    /// written to the free-spin status bar (the [ff0000] tag is NGUI colour markup) and to this
    /// window's oddsLabel.
    /// </summary>
    void SetMultiValues() {
        int[] otherMultis = GetOtherBonusMultis();
        int count = 0;
        for (int i = 0; i < oddsChests.Count; i++) {
            if (i != multiSelected) {
                oddsChests[i].numberLabel.text = "x" + otherMultis[count].ToString();
                count++;
            }
            else {
                oddsChests[i].numberLabel.text = "x" + GetBonusMulti().ToString();
            }
        }
        MonoSingleton<FreeSpinUI>.Instance.freeSpinStatusBar.oddsLabel.text = "payout [ff0000]x" + GetBonusMulti();
        oddsLabel.text = "x" + GetBonusMulti();
    }

    /// <summary>
    /// Spin counts exist only for pyramid machines. Other modes get 0 and three zero decoys, and
    /// their four spin chests are never shown because only pyramid switches to the spin group.
    /// </summary>
    int GetSpinCount() {
        switch (arenaMode) {
            case E_MODE.PYRAMID:
                return pyramidMachine.freegameSpins;
        }
        return 0;
    }
    int[] GetOtherSpinCounts() {
        switch (arenaMode) {
            case E_MODE.PYRAMID:
                return pyramidMachine.freegameOtherSpins;
        }
        return new int[3];
    }
    void SetSpinValues() {
        int[] otherSpinCounts = GetOtherSpinCounts();
        int count = 0;
        for (int i = 0; i < spinChests.Count; i++) {
            if (i != spinSelected) {
                spinChests[i].numberLabel.text = otherSpinCounts[count].ToString();
                count++;
            }
            else {
                spinChests[i].numberLabel.text = GetSpinCount().ToString();
            }
        }
    }

    /// <summary>
    /// The Reveal methods turn off a whole group's colliders so only the first pick in that group
    /// is taken.
    /// </summary>
    void ActivateColliders(List<UIArenaChest> chest, bool isActive) {
        for (int i = 0; i < chest.Count; i++) {
            chest[i].buttonCollider.enabled = isActive;
        }
    }
    void SwitchToOdds() {
        NGUITools.SetActive(prizeGroup, false);
        NGUITools.SetActive(oddsGroup, true);
        NGUITools.SetActive(spinGroup, false);
    }
    void SwitchToSpins() {
        NGUITools.SetActive(prizeGroup, false);
        NGUITools.SetActive(oddsGroup, false);
        NGUITools.SetActive(spinGroup, true);
    }

    /// <summary>
    /// Colliders are turned off before anything else, and the index is stored before SetPrizeValues
    /// so the picked chest receives the real prize.
    /// </summary>
    public void RevealPrizeChest(int index) {
        prizeSelected = index;
        ActivateColliders(prizeChests, false);
        SetPrizeValues();
        NGUITools.SetActive(prizeChests[index].chestSprite.gameObject, false);
        NGUITools.SetActive(prizeChests[index].numberLabel.gameObject, true);
        // Invoke finds the method by its name string, so renaming RevealOtherPrizes stops this
        // call from reaching it.
        Invoke("RevealOtherPrizes", 1.0f);
    }
    /// <summary>
    /// Same sequence as RevealPrizeChest, for the multiplier group.
    /// </summary>
    public void RevealOddsChest(int index) {
        multiSelected = index;
        ActivateColliders(oddsChests, false);
        SetMultiValues();
        NGUITools.SetActive(oddsChests[index].chestSprite.gameObject, false);
        NGUITools.SetActive(oddsChests[index].numberLabel.gameObject, true);
        Invoke("RevealOtherOdds", 1.0f);
    }
    /// <summary>
    /// Same sequence, for the spin group; its follow-up leads to the odds group rather than to
    /// completion.
    /// </summary>
    public void RevealSpinChests(int index) {
        spinSelected = index;
        ActivateColliders(spinChests, false);
        SetSpinValues();
        NGUITools.SetActive(spinChests[index].chestSprite.gameObject, false);
        NGUITools.SetActive(spinChests[index].numberLabel.gameObject, true);
        Invoke("RevealOtherSpins", 1.0f);
    }

    /// <summary>
    /// Greys and opens the unpicked chests and marks the prize pick done, then branches on mode.
    /// Knights go to odds and pyramid to spins after 1.5 s, while atlantis and chicken mark the
    /// odds pick done at once so OnComplete can close.
    /// </summary>
    void RevealOtherPrizes() {
        for (int i = 0; i < prizeChests.Count; i++) {
            if (i != prizeSelected) {
                prizeChests[i].numberLabel.color = disableColor;
                NGUITools.SetActive(prizeChests[i].chestSprite.gameObject, false);
                NGUITools.SetActive(prizeChests[i].numberLabel.gameObject, true);
            }
        }
        prizeSelectionMade = true;

        switch (arenaMode) {
            case E_MODE.KNIGHTS:
                Invoke("SwitchToOdds", 1.5f);
                break;
            case E_MODE.PYRAMID:
                Invoke("SwitchToSpins", 1.5f);
                break;
            case E_MODE.ATLANTIS:
                oddSelectionMade = true;
                break;
            case E_MODE.CHICKEN:
                oddSelectionMade = true;
                break;
        }
        OnComplete();
    }
    /// <summary>
    /// Final step for knights and pyramid: setting the second flag lets OnComplete schedule the
    /// close.
    /// </summary>
    void RevealOtherOdds() {
        for (int i = 0; i < oddsChests.Count; i++) {
            if (i != multiSelected) {
                oddsChests[i].numberLabel.color = disableColor;
                NGUITools.SetActive(oddsChests[i].chestSprite.gameObject, false);
                NGUITools.SetActive(oddsChests[i].numberLabel.gameObject, true);
            }
        }
        oddSelectionMade = true;
        OnComplete();
    }
    /// <summary>
    /// Sets no flag; completion waits for the odds pick shown next.
    /// </summary>
    void RevealOtherSpins() {
        for (int i = 0; i < spinChests.Count; i++) {
            if (i != spinSelected) {
                spinChests[i].numberLabel.color = disableColor;
                NGUITools.SetActive(spinChests[i].chestSprite.gameObject, false);
                NGUITools.SetActive(spinChests[i].numberLabel.gameObject, true);
            }
        }
        Invoke("SwitchToOdds", 1.5f);
    }
}
