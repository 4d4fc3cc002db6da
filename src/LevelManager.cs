using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(LoadLastLevelInEditor))]
public class LevelManager : MonoBehaviour
{

	/// <summary>
	/// The filename of game scene
	/// </summary>
	[Tooltip("The filename of game scene")]
	public string 	sceneToLoad = "SlotsGame";
	public bool 	lockLevelsFromServerData = false;
	private static 	LevelDefinition _currentLevel;

	private static LevelDefinition _lastLevel;

	private int _allLevelsCount = -1;

	public bool 			manualLoad = false;
	public LevelDefinition[] 	levels;

	/// <summary>
	/// Built in levels that are saved without removal of unavailable machines
	/// </summary>
	[HideInInspector]
	public LevelDefinition[] 	builtInLevels;

	/// <summary>
	/// The minimum number of levels to allow on the main menu, if there are less than this it will backfill with 
	/// placeholders until downloadable machines fill finish and fill in the array
	/// </summary>
	[Tooltip("The minimum number of levels to allow on the main menu, if there are less than this it will backfill with placeholders until downloadable machines fill finish and fill in the array")]
	[SerializeField]
	private int						minimumLevels = 7;

	public enum MiniGame {None, Stairway, Catch, Hunt, Match, Wheel, Scratch, Tap, Luck};

	public UITexture 				loadScreen;
	public UISprite 				fullScreenFade;
	private LevelAtlasLoader		levelAtlasLoader;

	public UIPanel					gameTitlePanel;
	public UILabel 					gameTitleLabel;

	public UITweener[] 				tweensToReverseOnLevelLoad;
	public Transform[] 				activateOnLevelLaunch;

	public WinMessage				lockedMessage;

	/// <summary>
	/// Info panel / Paytable information
	/// </summary>
	public GameObject 				machineInfoPanel;
	public UILabel					machineInfoPriceLabel;
	public UILabel					machineInfoLinesLabel;

	public bool						fadeFromLastLevelColor = true;
	public float					loadLevelDelay = 0.33f;

	private LoadLastLevelInEditor 	loadLastLevelInEditor;

	/// <summary>
	/// A List of names that game will download, so we can display the gamelogos that are built into 
	/// the client. New download machines don't need to be on this, they will use a generic placeholder
	/// if they are not on this list
	/// </summary>
	[Tooltip("A List of names that game will download, so we can display the gamelogos that are built into the client. New download machines don't need to be on this, they will use a generic placeholder if they are not on this list")]
	public string[] predictedDownloadNames;
	private int		predictedDownloadNameIndex = 0;
	/// <summary>
	/// Show hidden levels in editor, levels that are hidden by date or outdated client version will be shown
	/// </summary>
	[Tooltip("Show hidden levels in editor, levels that are hidden by date or outdated client version will be shown")]
	public bool showHiddenLevelsInEditor = true;

	public static string previousLevelPlayed = string.Empty;
	private static LevelManager _instance;
	private SlotsEngine slotsEngine;

	public static LevelDefinition CurrentLevel
	{
		get
		{
			if(_currentLevel == null)
			{
				_currentLevel = GetDefaultLevel();
				Instance.SetCurrentLevel(_currentLevel, false);
			}
			return _currentLevel;
		}
		set
		{
			_currentLevel = value;
		}
	}
	public static LevelDefinition LastLevel
	{
		get{
			return _lastLevel;
		}
	}
	public static string currentLevelName
	{
		get{
			return CurrentLevel.levelName;
		}
	}
	
	public int allLevelsCount
	{
		get
		{
			if(_allLevelsCount == -1) return levels.Length;
			return _allLevelsCount;
		}
	}

	public static LevelManager Instance
	{
		get
		{
			_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			if(_instance == null)
			{
				GameObject obj = GetLevelManagerPrefab();
				if(obj == null)
				{
					Debug.LogError("Error: Could not find LevelManager_" +  SlotsLiteConstants.getGame() + " prefab in /Resources. This is not good.");
				}
				else
				{
					GameObject instanceObj = Instantiate(obj) as GameObject;
					if(instanceObj == null)
					{
						Debug.LogError("Error: Could create LevelManager_" + SlotsLiteConstants.getGame() + ". This is not good.");
					}
					else
					{
						_instance = instanceObj.GetComponent<LevelManager>();
					}
				}
			}
			if(_instance == null)
			{
				Debug.LogWarning("Could not find or create LevelManager");
			}
			return _instance;
		}
	}

	public static GameObject GetLevelManagerPrefab()
	{
		return Resources.Load("game/" + SlotsLiteConstants.getGame() + "/LevelManager_" +  SlotsLiteConstants.getGame(), typeof(GameObject)) as GameObject;
	}

	public void Awake()
	{
		slotsEngine = SlotsEngine.Instance;
		if(slotsEngine == null)
		{
			Debug.LogError("slotsEngine is null on awake");
		}

		// Copy the levels into builtIn levels for backup
		builtInLevels = new LevelDefinition[levels.Length];
		System.Array.Copy(levels, builtInLevels, levels.Length);

		RebuildLevelsList();
	}

	public void RebuildLevelsList()
	{
		for(int i = 0; i < levels.Length; i++)
		{
			levels[i].SetupTimeDate();
		}

		if(!Application.isEditor || !showHiddenLevelsInEditor)
		{
			Instance.RemoveUnavailableMachinesFromLevelsList();
		}
	}

	public void Start()
	{
		if(loadScreen)
			NGUITools.SetActive(loadScreen.gameObject, false);
		if(fullScreenFade)
		{
			NGUITools.SetActive(fullScreenFade.gameObject, true);
			if(fadeFromLastLevelColor && CurrentLevel != null)
			{
				fullScreenFade.color = CurrentLevel.reelsBG;
			}
			fullScreenFade.color = new Color(fullScreenFade.color.r, fullScreenFade.color.g, fullScreenFade.color.b, 1);
			TweenAlpha.Begin(fullScreenFade.gameObject, loadLevelDelay, 0).delay = loadLevelDelay / 4;
		}

		if(gameTitlePanel)
			NGUITools.SetActive(gameTitlePanel.gameObject, false);

		if(Application.isEditor && SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.game)
		{
			SaveLastLevel();
		}
	}

	public void SaveLastLevel()
	{
		if(loadLastLevelInEditor == null) 
			loadLastLevelInEditor = GetComponent<LoadLastLevelInEditor>();

		if(loadLastLevelInEditor && CurrentLevel != null)
		{
			loadLastLevelInEditor.SaveLastLevel(CurrentLevel.levelName);
		}
	}

	public void SetCurrentLevel(LevelDefinition level, bool setLastLevel = true)
	{
		int index = GetLevelIndex(level.levelName);

		SetCurrentLevel(index, setLastLevel);
	}

	public void SetCurrentLevel(string level, bool setLastLevel = true)
	{
		int index = GetLevelIndex(level);

		SetCurrentLevel(index, setLastLevel);
	}

	public void SetCurrentLevel(int level, bool setLastLevel = true)
	{
		if(App.Player == null)
		{
			Debug.LogError("LevelManager :: Player is null");
		}
		else
		{
			if (setLastLevel)
			{
				_lastLevel = levels[level];
			}
			
			CurrentLevel = levels[level];
			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Slot", currentLevelName);
			
			if(App.Player.isNew) 
			{
				Dictionary<string, object> secondParameters = new Dictionary<string, object>();
				secondParameters.Add("Count", "1");
				
				App.Tracker.track(Events.SLOT_SELECTED_FTUX + " " + currentLevelName, secondParameters);
				App.Tracker.track(Events.SLOT_SELECTED_FTUX, parameters);
			}
			
			Debug.Log("Set level to '" + currentLevelName + "' (" + levels[level].machineType + ")");
			
			SlotsLiteGame.progressiveJackPot = levels[level].progressiveJackPot;
			SlotsLiteGame.jackpotSeed = levels[level].jackpotSeed;
			
			if(slotsEngine == null)
			{
				slotsEngine = SlotsEngine.Instance;
			}
			
			decimal priceOverride = HighRollerManager.isEnabled ? 100 : (decimal)CurrentLevel.price;
			
			slotsEngine.SetMachine(CurrentLevel.machineType, priceOverride);
			
			slotsEngine.hasPowerSpins = CurrentLevel.hasPowerSpins;
			slotsEngine.hasKeys = (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.SlotsHeaven);
			slotsEngine.hasBibleJackpot = (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.BibleSlots);
			
			SlotsLiteGame.levelNo = level;
			SlotsLiteGame.levelName = currentLevelName;
			
			LevelAtlasLoader.Instance.LoadAtlases();
		}
	}

	public void StartTransitionToLevel()
	{
		CancelInvoke();
		Invoke("LoadLevelDelayed", loadLevelDelay + 0.1f);

		LevelAtlasLoader.loadedFromMenu = true; // To let SLC know whe are loading from the main menu, which is "pending" nowwww

		if(loadScreen)
		{
			NGUITools.SetActive(loadScreen.gameObject, true);
		}
		
		if(fullScreenFade)
		{
			NGUITools.SetActive(fullScreenFade.gameObject, true);
			fullScreenFade.color = CurrentLevel.reelsBG;
			fullScreenFade.color = new Color(fullScreenFade.color.r, fullScreenFade.color.g, fullScreenFade.color.b, 0);
			TweenAlpha ta = TweenAlpha.Begin(fullScreenFade.gameObject, loadLevelDelay / 2, 1);
			ta.delay = loadLevelDelay / 3;
			ta.ignoreTimeScale = false;
		}

		if(machineInfoPanel && machineInfoPriceLabel)
		{
			NGUITools.SetActive(machineInfoPanel, true);
			
			decimal price	= slotsEngine.machinePrice;
			machineInfoPriceLabel.text = price.ToString(SlotsLiteGame.numberFormat);

			if(machineInfoLinesLabel)
			{
				machineInfoLinesLabel.text = slotsEngine.machine.numberOfLines.ToString();
			}
		}
		
		if(gameTitlePanel && Localization.instance.currentLanguage != "en")
		{
			Invoke("ShowGameTitleSubtitle", loadLevelDelay / 2 );
		}

		foreach(UITweener tween in tweensToReverseOnLevelLoad)
		{
			if(tween != null)
			{
				tween.delay = 0f;
				tween.duration = loadLevelDelay / 2;
				tween.Play(false);
			}
		}
		
		foreach(Transform item in activateOnLevelLaunch)
		{
			if(item != null)
			{
				NGUITools.SetActive(item.gameObject, true);
			}
		}		
	}

	
	
	/// <summary>
	/// Gets the index of level matching levelName, or 0 if not found
	/// </summary>
	/// <returns>
	/// The level matching levelName
	/// </returns>
	/// <param name='levelName'>
	/// Level name.
	/// </param>
	public int GetLevelIndex(string levelName)
	{
		for(int i = 0; i < levels.Length; i++)
		{
			if(levels[i].levelName == levelName)
			{
				return i;
			}
		}
		Debug.LogError("Could not find level " + levelName);
		return 0;
	}

	/// <summary>
	/// Gets the level definition matching levelName, it will return the first level in the array if not found (for safety)
	/// </summary>
	/// <returns>
	/// The level matching levelName
	/// </returns>
	/// <param name='levelName'>
	/// Level name.
	/// </param>
	public LevelDefinition GetLevelDefinition(string levelName)
	{
		for(int i = 0; i < levels.Length; i++)
		{
			if(levels[i].levelName == levelName)
			{
				return levels[i];
			}
		}
		Debug.LogError("Could not find level " + levelName);
		return levels[0];
	}


	public static LevelDefinition GetDefaultLevel()
	{
		LevelDefinition level = Instance.GetLastLevelInEditor();
		return level;
	}

	/// <summary>
	/// Opens up saved level name, grabs it out of the scene
	/// </summary>
	/// <returns>
	/// The last level in editor.
	/// </returns>
	public LevelDefinition GetLastLevelInEditor()
	{
		if(loadLastLevelInEditor == null) 
			loadLastLevelInEditor = GetComponent<LoadLastLevelInEditor>();

		if(loadLastLevelInEditor)
		{
			string levelName = loadLastLevelInEditor.GetLastLevel();
			LevelDefinition level = null;
			if(levelName != string.Empty)
			{
				level = GetLevelDefinition(levelName);
			}
			if(level)
			{
				return level;
			}
		}
		else
		{
			Debug.LogError("LoadLastLevelInEditor component not attached to LevelManager?");
		}

		return levels[0];
	}


	public void ShowGameTitleSubtitle()
	{
		NGUITools.SetActive(gameTitlePanel.gameObject, true);
		gameTitleLabel.text = Localization.Localize(currentLevelName);
		gameTitlePanel.alpha = 0;
		TweenAlpha.Begin(gameTitlePanel.gameObject, 0.15f, 1);

	}
	
	public void LoadLevelDelayed()
	{
		transform.parent = null; // Make sure our levelmanager persists
		SLCWrapper.LoadLevel(sceneToLoad);
	}



	public static LevelDefinition getLevelDefinition(string levelName)
	{
		for(int i = 0; i < Instance.levels.Length; i++)
		{
			if(levelName == Instance.levels[i].levelName)
			{
				return Instance.levels[i];
			}
		}
		Debug.LogError("Could not find machine named '" + levelName + "'");
		return Instance.levels[0];
	}





	/// <summary>
	/// Determines if machine is available for play based on the current date.
	/// </summary>
	/// <returns><c>true</c> If available; otherwise, <c>false</c>.</returns>
	/// <param name="levelName">Level name.</param>
	public static bool isMachineAvailable(string levelName)
	{
		return isMachineAvailable(getLevelDefinition(levelName));
	}

	/// <summary>
	/// Determines if machine is available for play based on the current date.
	/// </summary>
	/// <returns><c>true</c> If available; otherwise, <c>false</c>.</returns>
	/// <param name="level">Level.</param>
	public static bool isMachineAvailable(LevelDefinition level)
	{
		if( level.isTimedRelease &&  DateTime.Now <= level.releaseDateTime)
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Determines if machine is expired based on the expiration date.
	/// </summary>
	/// <returns><c>true</c>, if machine is expired, <c>false</c> otherwise.</returns>
	/// <param name="levelName">Level name.</param>
	public static bool isMachineExpired(string levelName)
	{
		return isMachineExpired(getLevelDefinition(levelName));
	}
	
	/// <summary>
	/// Determines if machine is expired based on the expiration date.
	/// </summary>
	/// <returns><c>true</c>, if machine is expired, <c>false</c> otherwise.</returns>
	/// <param name="levelName">Level name.</param>
	public static bool isMachineExpired(LevelDefinition level)
	{
		if( level.isLimitedTime && DateTime.Now >= level.expirationDateTime)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Gets the days remaining for machine to be available according to its expiration date.
	/// </summary>
	/// <returns>The days remaining.</returns>
	/// <param name="levelName">Level name.</param>
	public static int getDaysRemaining(string levelName)
	{
		return getDaysRemaining(getLevelDefinition(levelName));
	}
	
	/// <summary>
	/// Gets the days remaining for machine to be available according to its expiration date.
	/// </summary>
	/// <returns>The days remaining.</returns>
	/// <param name="levelName">Level name.</param>
	public static int getDaysRemaining(LevelDefinition level)
	{
		int days = level.expirationDateTime.Subtract(DateTime.UtcNow).Days +1;
		
		return days;
	}
	
	/// <summary>
	/// Determines whether machine is new within 2 weeks of the release date.
	/// </summary>
	/// <returns><c>true</c> if this instance is new the specified levelName; otherwise, <c>false</c>.</returns>
	/// <param name="levelName">Level name.</param>
	public static bool isMachineNew(string levelName)
	{
		return isMachineNew(getLevelDefinition(levelName));
	}
	
	/// <summary>
	/// Determines whether machine is new within 2 weeks of the release date.
	/// </summary>
	/// <returns><c>true</c> if this instance is new the specified levelName; otherwise, <c>false</c>.</returns>
	/// <param name="levelName">Level name.</param>
	public static bool isMachineNew(LevelDefinition level)
	{
		int days = level.releaseDateTime.Subtract(DateTime.UtcNow).Days;
		if(days > -14 && days <= 0)
			return true;
		else
			return false;
	}



	public static string getNewlyUnlockedMachine(int playerLevel)
	{
		if(Instance == null)
		{
			Debug.LogError("Found getNewlyUnlockedMachine bug! LevelManager.Instance is null");
		}
		for(int i = 0; i < Instance.levels.Length; i++)
		{
			if(Instance.levels[i] == null)
			{
				Debug.LogError("Found getNewlyUnlockedMachine bug! LevelManager.Instance.levels[" + i + "] == null");
			}
			else if(Instance.levels[i].unlockLevel == playerLevel)
			{
				return Instance.levels[i].levelName;
			}
		}
		return null;
	}

	/// <summary>
	/// Getc the color of the machine.
	/// </summary>
	/// <returns>The widget color.</returns>
	/// <param name="machineName">Machine name.</param>
	public static Color getMachineColor(string machineName)
	{
		for(int i = 0; i < Instance.levels.Length; i++)
		{
			if(machineName == Instance.levels[i].levelName)
			{
				return  Instance.levels[i].reelsBG;
			}
		}
		Debug.LogError("Could not find machine named '" + machineName + "'");
		return  Color.white;
	}
	
	/// <summary>
	/// Getc the color of the machine.
	/// </summary>
	/// <returns>The widget color.</returns>
	/// <param name="machineNumber">Machine number.</param>
	public static Color getMachineColor(int machineNumber)
	{
		return  Instance.levels[machineNumber].machineLevelColor;
	}
	
	
	/// <summary>
	/// Removes the unavailable machines from the levels list by checking their
	/// timed release date
	/// </summary>
	public void RemoveUnavailableMachinesFromLevelsList()
	{
		List<LevelDefinition> validLevels = new List<LevelDefinition>();
	
		int beforeLength = levels.Length;

		_allLevelsCount = beforeLength;

		for(int i = 0; i < levels.Length; i++)
		{
			if(levels[i] == null)
			{
				Debug.LogError("levels[" + i + "] is null of count " + levels.Length);
				continue;
			}

			if(!levels[i].showInLobby || !levels[i].enabled || !levels[i].isVersionOK)
			{
				continue;
			}

			validLevels.Add(levels[i]);
		}
		
		levels = new LevelDefinition[validLevels.Count];
		for(int i = 0; i < levels.Length; i++)
		{
			if(validLevels[i] == null)
			{
				Debug.LogError("validLevels[" + i + "] is null of count " + validLevels.Count);
				continue;
			}
			levels[i] = validLevels[i];
		}

		Debug.Log ("RemoveUnavailableMachinesFromLevelsList Levels before: " + beforeLength + ", after: " + levels.Length );

	}
	
	
	private void PrintOutAllLevels()
	{
		Debug.Log("Printing all levels from count of " + levels.Length);
		for(int i = 0; i < levels.Length; i++)
		{
			if(levels[i] == null)
			{
				Debug.LogError("level[" + i + "] is null");
			}
			else
			{
				Debug.Log("level[" + i + "].levelName is " + levels[i].levelName);
			}
		}
	}

	private LevelDefinition FindLevelDefInArray(string levelName, List<LevelDefinition> localLevels)
	{
		foreach(LevelDefinition level in localLevels)
		{
			if(level.levelName == levelName) return level;
		}
		return null;
	}

	/// <summary>
	/// Adds placeholders to avoid more levels from appearing during load
	/// 
	/// First places placeholders into their new location, then when the images are downloaded for that location, it'll get placed in that spot
	/// </summary>
	private void AddPlaceholders()
	{
		if(levels.Length >= minimumLevels) return;


		// 1. If levels array less than some number, add placeholders to reach up to the amount

		List<LevelDefinition> tempLevels = new List<LevelDefinition>();

		int origCount = levels.Length;
		for(int i = 0; i < levels.Length; i++)
		{
			tempLevels.Add(levels[i]);
		}

		// add placeholders
		int numberOfPlaceholders = minimumLevels - levels.Length;
		for(int i = 0; i < numberOfPlaceholders; i++)
		{
			LevelDefinition placeholder = ScriptableObject.CreateInstance<LevelDefinition>();
			placeholder.isPlaceHolder = true;
			placeholder.levelName = GetNextPredictedDownloadName();

			if(SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.SuperRomanSlots &&
			   placeholder.levelName == "Resurrection")
			{
				tempLevels.Insert(12, placeholder);
			}
			else
			{
				tempLevels.Add(placeholder);
			}
		}

		if(tempLevels.Count > 0)
		{
			levels = new LevelDefinition[tempLevels.Count];
			tempLevels.CopyTo(levels, 0);

			Debug.Log("Added placeholders : " + (levels.Length - origCount));
		}

	}

	/// <summary>
	/// Resets the levels list to built in, this will reset the levels list to offline state and 
	/// not use any downloaded machines
	/// </summary>
	private void ResetLevelsListToBuiltIn()
	{
		System.Array.Copy(builtInLevels, levels, builtInLevels.Length);
	}

	public void SetLevelDefinition(LevelDefinition levelDefinition)
	{
		if(levelDefinition != null)
		{
			int levelIndex = GetLevelIndex(levelDefinition.levelName);
			levels[levelIndex] = levelDefinition;
		}
		else
		{
			Debug.LogError("Null level definition set sent");
		}
	}

	public string GetNextPredictedDownloadName()
	{
		if(predictedDownloadNameIndex < predictedDownloadNames.Length)
		{
			return predictedDownloadNames[predictedDownloadNameIndex++];
		}
		else
		{
			return "Placeholder";
		}
	}

	private void DebugLevelPriceList()
	{
		string priceString = string.Empty;
		for(int i = 0; i < levels.Length; i++)
		{
			priceString += i + ") " + levels[i].levelName + " $" + levels[i].price + "\n";
		}
		Debug.Log(priceString);
	}
}
