/*
 * A chest button in the battle arena. SetButton stores the chest's group type and its list index,
 * and a click passes that index to the matching UIBattleArena reveal method.
 */
using UnityEngine;

public class UIArenaChest : MonoBehaviour {

    public UILabel numberLabel;
    public UISprite chestSprite;
    public Collider buttonCollider;

    int index;

    /// <summary>
    /// Defaults to NONE, the enum's zero value, until SetButton runs.
    /// </summary>
    ArenaChestType chestType;

    public void SetButton(ArenaChestType type, int chestIndex) {
        chestType = type;
        index = chestIndex;
    }

    /// <summary>
    /// Dispatches on the stored type; a chest that never went through SetButton logs an error
    /// instead.
    /// </summary>
    void ButtonClick() {
        switch (chestType) {
            case ArenaChestType.NONE:
                Debug.LogError("Arena Chest button has an enum type of NONE");
                break;
            case ArenaChestType.ODDS:
                UIBattleArena.Instance.RevealOddsChest(index);
                break;
            case ArenaChestType.PRIZE:
                UIBattleArena.Instance.RevealPrizeChest(index);
                break;
            case ArenaChestType.SPIN:
                UIBattleArena.Instance.RevealSpinChests(index);
                break;
        }
    }

    public enum ArenaChestType {
        NONE,
        PRIZE,
        ODDS,
        SPIN
    }
}
