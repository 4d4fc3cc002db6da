/*
 * Shows the newly unlocked machine's logo and, outside English, its localized title, and lets the
 * player start that machine. SetGame must be called with the machine id before the play button is
 * useful. Enabling the window hides the spin controls. OnFinished clears the logo, unloads unused
 * assets, hides the window and shows the spin controls again.
 */
using UnityEngine;
using System.IO;

public class NewMachineUnlockedWindow : MonoBehaviour {
	
	public UILabel subtitleLabel;
	public UITexture gameTexture;
	private string unlockedGame;
	
	public GameObject playNowButton;
	public string gameName = "BibleSlots";
	
	void Awake()
	{
		if(playNowButton != null)
			UIEventListener.Get(playNowButton.gameObject).onClick += onPlayButtonClicked;
	}
	
	void OnEnable()
	{
		GameControlUI.Instance.HideSpinControls();
	}
	
	public void SetGame(string gameName)
	{
		unlockedGame = gameName;
		loadTexture(unlockedGame);
		if(Localization.instance.currentLanguage != "en")
		{
			ShowGameTitleSubtitle();
		}
		else
		{
			NGUITools.SetActive(subtitleLabel.transform.parent.gameObject, false);
		}
	}
	
	private void ShowGameTitleSubtitle()
	{
		NGUITools.SetActive(subtitleLabel.transform.parent.gameObject, true);
		subtitleLabel.text = Localization.Localize(unlockedGame,"");
		subtitleLabel.gameObject.AddComponent("TypewriterEffect");
	}
	
	private void loadTexture(string unlockedGame)
	{
		// The logo is loaded from Resources under atlas/<gameName>/GameLogos/<id>; the File.Exists
		// result is only logged, and a missing asset leaves the texture null.
		string filename = "atlas/" + gameName + "/GameLogos/" + unlockedGame;
		Debug.Log("texture file: "+filename + " exists?: "+ File.Exists(filename));
		Texture text = Resources.Load(filename) as Texture;
		
		gameTexture.mainTexture = text;
		gameTexture.MakePixelPerfect();
	}
	
	private void OnFinished()
	{
		gameTexture.mainTexture = null;
		Resources.UnloadUnusedAssets();
		NGUITools.SetActive(gameObject, false);
		GameControlUI.Instance.ShowSpinControls();
	}
	
	void onPlayButtonClicked(GameObject sender)
	{
		LevelManager levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
		if(levelManager == null) 
		{
			Debug.LogError("Cannot switch machines when starting the game scene in editor, start from the main menu first");
			return;
		}
		
		// A LevelManager must be present in the scene; the machine then loads with no delay.
		levelManager.loadLevelDelay = 0f;
		levelManager.SetCurrentLevel(unlockedGame,true);
		levelManager.StartTransitionToLevel();
		OnFinished();
	}
	
	void onCancelButtonClicked(GameObject sender)
	{
		OnFinished();
	}
}
