/*
 * Debug level picker button. Setup fills its labels from one level definition and highlights the
 * current level. Clicking records the level name and sends LevelSelected to ancestors. 0.2 seconds
 * later, it hides the selector, sets the level and reloads the loaded scene.
 */
using UnityEngine;

public class DebugLevelSelectButton : MonoBehaviour
{
	public UILabel levelNameLabel;
	public UISprite buttonSprite;
	public UISprite highlightSprite;

	public UILabel reelsetLabel;
	public UILabel minigameLabel;
	public UISprite minigameBackground;
	
	static public string nextLevelToLoad = string.Empty;
	private string levelName = string.Empty;


	public void Setup( LevelDefinition level )
	{
		levelName = level.levelName;
		levelNameLabel.text = level.levelName;

		reelsetLabel.text = level.machineType.ToString();
		// These five machine types get an empty minigame label and a hidden minigame background;
		// every other type shows level.miniGame.
		switch (level.machineType)
		{
			case SlotMachine.MachineType.BlazingSevens:
			case SlotMachine.MachineType.FiveStar:
			case SlotMachine.MachineType.Knight:
			case SlotMachine.MachineType.Pyramid:
			case SlotMachine.MachineType.Starburst:
				minigameLabel.text = string.Empty;
				NGUITools.SetActive(minigameBackground.gameObject, false);
				break;
			default:
				minigameLabel.text = level.miniGame.ToString();
				break;
		}
		if (LevelManager.CurrentLevel.levelName == levelName)
		{
			NGUITools.SetActive(highlightSprite.gameObject, true);
		}
		
		buttonSprite.color = level.buttons;
	}
	
	void OnClick()
	{
		// we invoke this because it's possible for another object to receive this 
		// message in a later frame and have issues.
		Invoke( "ButtonClicked", 0.2f );
		// nextLevelToLoad is static so the grid can read it during LevelSelected, which is why it
		// is set before the message is sent.
		nextLevelToLoad = this.levelName;
		this.gameObject.SendMessageUpwards("LevelSelected");
	}
	
	void ButtonClicked()
	{
		DebugTweakPanel.Instance.ShowLevelSelector(false);
		
		LevelAtlasLoader.loadedFromMenu = true;
		LevelManager.Instance.SetCurrentLevel(levelName, true);
		SLCWrapper.LoadLevel( Application.loadedLevel );
	}
}
