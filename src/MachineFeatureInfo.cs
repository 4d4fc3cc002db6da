using UnityEngine;

public class MachineFeatureInfo : MonoBehaviour {
	public UILabel minigameLabel;
	public UILabel reelsetLabel;

	/// <summary>
	/// Fills both labels from the current level each time the object is enabled, not only once.
	/// </summary>
	void OnEnable(){

		minigameLabel.text = SetMinGameInfo(LevelManager.CurrentLevel.miniGame);
		reelsetLabel.text = SetReelSetInfo(LevelManager.CurrentLevel.machineType);

	}

	public string SetReelSetInfo(SlotMachine.MachineType reelset){
		// Machine types not listed in the switch keep this fallback text.
		string returnedValue="reelset_info_error";
		switch (reelset){
			case SlotMachine.MachineType.ReelsOne:
				returnedValue="• Free Spins with Multiplier!";
				break;
			case SlotMachine.MachineType.Stacked:
				returnedValue="• Stacked Wilds!";
				break;
			case SlotMachine.MachineType.Tumble:
				returnedValue="• Tumbling Reels";
				break;
			case SlotMachine.MachineType.BlazingSevens:
				returnedValue="• Three Reels!";
				break;
			case SlotMachine.MachineType.FiveStar:
				returnedValue="• Sticky Stacks Wilds!";
				break;
			case SlotMachine.MachineType.Knight:
				returnedValue="• Free Spins with Stacked Wilds!";
				break;
			case SlotMachine.MachineType.Pyramid:
				returnedValue="• Megastacks!";
				break;
			case SlotMachine.MachineType.Starburst:
				returnedValue="• Expanding Wilds!";
				break;
			case SlotMachine.MachineType.AtlantisCity:
				returnedValue="• Treasure Hunter Free Spins!";
				break;
			case SlotMachine.MachineType.BirthdayParty:
				returnedValue="• Choose Your Spin!";
				break;
			case SlotMachine.MachineType.Plato:
				returnedValue="• Hot Re-spin Mode!";
				break;
			case SlotMachine.MachineType.Werewolf:
				returnedValue="• Hot Streak Mode!";
				break;
			case SlotMachine.MachineType.Casino:
				returnedValue="• Streak Mode!";
				break;
            case SlotMachine.MachineType.Chicken:
                returnedValue = "• Increasing Multipliers";
                break;
            case SlotMachine.MachineType.FortunateWheel:
                returnedValue = "• Bonus Wheel";
                break;
            case SlotMachine.MachineType.WaysOne:
                returnedValue = "• All Wways Pay!";
                break;
            case SlotMachine.MachineType.MysteryStacks:
                returnedValue = "• Mystery Stacks";
                break;
        }
		return returnedValue;
	}

	public string SetMinGameInfo(LevelManager.MiniGame minigame){
		string returnedValue="minigame_info_error";
		return returnedValue;
	}
}
