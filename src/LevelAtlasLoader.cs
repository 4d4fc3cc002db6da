/*
 * Points the NGUI reference atlases for symbols and background at per-level replacement atlases.
 * It also loads level assets from Resources or from downloaded asset bundles. Download-only
 * content comes from a Resources download folder in the editor and from LoadRemoteAsset bundles on
 * a device; everything else comes from a Resources atlas folder. ClearReplacementAtlases undoes
 * what LoadAtlases sets.
 */
using UnityEngine;

public class LevelAtlasLoader : MonoBehaviour 
{	
	// Swaps between the Corporate_base and "this slus "Atlas-Based Sprite Material" for a single combined atlas
	// of sprites used by all currently used symbols in this machine.  UV coords are stored in this new material.
	// This prevents having to load all symbol atlases when Corporate_base is started, and narrows down
	// From beginning-to-end time of the loading screen.

    // -- Fields
    public static bool loadedFromMenu = false;

	public UIAtlas symbolsReferenceAtlas;
	public UIAtlas BGReferenceAtlas;

	/// <summary>
	/// Holds the prefab loaded by the last LoadAtlases call; ClearReplacementAtlases checks it only
	/// to tell whether a replacement was set.
	/// </summary>
	private GameObject symbolsReplacementAtlas;
	private GameObject BGReplacementAtlas;

	public SlotGameDefaultLevelSettings defaultLevelInEditor;

    public static bool portraitScreen;
	private ScreenOrientation lastScreenOrientation;

	//used to check if the aspect ratio of the screen changes
	private int lastScreenHeight;
	private int lastScreenWidth;

    // -- Methods
    // Instance Accessors
	private static LevelAtlasLoader _instance  = null;
	/// <summary>
	/// Searches with FindObjectOfType whenever the cache is null, so a destroyed instance is looked
	/// up again; it logs and returns null when none exists.
	/// </summary>
	public static LevelAtlasLoader Instance{
		get{
			if (_instance == null){
				_instance = GameObject.FindObjectOfType(typeof(LevelAtlasLoader)) as LevelAtlasLoader;
				if (_instance==null){
					Debug.Log("No LevelAtlasLoader present in " + Application.loadedLevelName);
				}
			}
			return _instance;
		}
	}

	public void Awake()
	{
		Init();
	}
	
	public void Init()
	{
        lastScreenOrientation = Screen.orientation;
	}
	
    public void LoadAtlases(LevelDefinition levelDefinitionToLoad = null)
    {
        string symbolPostFix = "_symbols";
        string _levelName = string.Empty;
        string _backgroundSetName = string.Empty;
        bool _downloadOnly = false;

        if (levelDefinitionToLoad == null)
        {
            // _levelName is still empty at this point, so the condition reduces to
            // LevelManager.Instance being null.
            if (_levelName == string.Empty && LevelManager.Instance == null)
            {
                Debug.LogError("Level manager is null");
                return;
            }
            _levelName = LevelManager.CurrentLevel.levelName;
            _backgroundSetName = LevelManager.CurrentLevel.backgroundSetName;
            _downloadOnly = LevelManager.CurrentLevel.downloadOnly;
        }
        else
        {
            _levelName = levelDefinitionToLoad.levelName;
            _backgroundSetName = levelDefinitionToLoad.backgroundSetName;
            _downloadOnly = levelDefinitionToLoad.downloadOnly;
        }

        // The symbol atlas is named after the level plus _symbols, so a level named Reels loads
        // Reels_symbols from the bundle named Reels.
        symbolsReplacementAtlas = LoadAsset(_levelName, _levelName+symbolPostFix, _downloadOnly);
        if (!symbolsReplacementAtlas)
        {
            Debug.LogError("Could not load atlas "+ _levelName +"_symbols");
        }
        else
        {
            // A missing symbol atlas only logs an error, leaving any earlier replacement on the
            // reference atlas.
            UIAtlas newSymbolAtlas = symbolsReplacementAtlas.GetComponent(typeof(UIAtlas)) as UIAtlas;
            symbolsReferenceAtlas.replacement = newSymbolAtlas;
            if (newSymbolAtlas.texture.width != newSymbolAtlas.texture.height)
                Debug.Log("Warning, " + _levelName + " atlas (" + newSymbolAtlas.texture.width + "x" + newSymbolAtlas.texture.height + ") is not square! Please make it square to ensure it can be compressed on iOS");
        }
        
        //load the background atlas
        if (BGReferenceAtlas != null)
        {          
            // The background loads from the same level bundle with errorOnNull false, so a missing
            // background fails silently and the old replacement stays.
            BGReplacementAtlas = LoadAsset(_levelName, _backgroundSetName, _downloadOnly,false);
            if (BGReplacementAtlas != null)             
                BGReferenceAtlas.replacement = BGReplacementAtlas.GetComponent(typeof(UIAtlas)) as UIAtlas;
        }
    }


	/// <summary>
	/// Resets replacement and spriteMaterial only on atlases whose replacement prefab this loader
	/// loaded.
	/// </summary>
	public void ClearReplacementAtlases()
	{
		if (symbolsReplacementAtlas != null)
		{
			symbolsReferenceAtlas.replacement = null;
			symbolsReferenceAtlas.spriteMaterial = null;
		}

		if (BGReplacementAtlas != null)
		{
			BGReferenceAtlas.replacement = null;
			BGReferenceAtlas.spriteMaterial = null;
		}
			
	}

    /// <summary>
    /// errorOnNull affects only logging; a missing asset returns null either way.
    /// </summary>
    private GameObject LoadAsset(string bundleName, string assetName, bool downloadOnly, bool errorOnNull = true)
	{
		GameObject _asset = null;
		if (downloadOnly)
		{	

			if (Application.isEditor)
			{
				// The editor path ignores bundleName and does not log a miss.
				_asset = Resources.Load("download/" + SlotsLiteConstants.getGame().ToString() + "/"+assetName, typeof(GameObject)) as GameObject;
				return _asset;
			}

			AssetBundle _bundle = LoadRemoteAsset.Instance.GetBundle(bundleName);
			if (_bundle == null)
			{
                if (errorOnNull)
				    Debug.LogError("Loading "+ assetName +" stopped because is null.");
				return null;
			}
			_asset = _bundle.Load(assetName, typeof(GameObject)) as GameObject;
        }
        else
        {
            string loadPath = "atlas/" + SlotsLiteConstants.getGame().ToString() + "/" + assetName;
            _asset = Resources.Load(loadPath, typeof(GameObject)) as GameObject;

            if (_asset != null)
            {
                return _asset;
            }
            else
            {
                if (errorOnNull)
                    Debug.LogError("Loading " + loadPath + " stopped because is null.");
                return null;
            }
            }
		return _asset;
	}

	/// <summary>
	/// In the editor, reads the definition from the Resources download folder. On a device, it
	/// loads an asset named after the bundle itself from that bundle.
	/// </summary>
	public LevelDefinition GetLevelDefinitionFromBundle(string bundleName)
	{
		if (Application.isEditor)
		{
			string downloadLoadPath = "download/" + SlotsLiteConstants.getGame().ToString() + "/"+bundleName;
			LevelDefinition _def = Resources.Load(downloadLoadPath, typeof(LevelDefinition)) as LevelDefinition;
			if (!_def)
			{
				Debug.LogError("Could not load local levelDef from " + downloadLoadPath);
			}
			return _def;
		}
		AssetBundle _bundle = LoadRemoteAsset.Instance.GetBundle(bundleName);
		if (_bundle == null)
		{
			Debug.LogError("GetAssetFromBundle :: bundle \"" + bundleName + "\" is null.");
			return null;
		}
		
		return _bundle.Load(bundleName, typeof(LevelDefinition)) as LevelDefinition;
	}

	/// <summary>
	/// Tries the Resources atlas folder first on every platform. Only downloadable textures fall
	/// back to the download folder or the bundle, using just the last path segment, so
	/// ui/icons/spin becomes spin.
	/// </summary>
	public Texture LoadTextureFromBundle(string bundleName, string textureName, bool isDownloadable)
	{	
		string loadPath = "atlas/" + SlotsLiteConstants.getGame().ToString() + "/"+textureName;
		Texture _tex = Resources.Load(loadPath) as Texture;
		if (_tex != null)
		{
			return _tex;
		}

		if (_tex == null && isDownloadable)
		{
			string[] splitTextureName = textureName.Split('/');
			if (splitTextureName.Length > 1)
			{
				textureName = splitTextureName[splitTextureName.Length-1];
			}
			if (Application.isEditor)
			{
				string downloadLoadPath = "download/" + SlotsLiteConstants.getGame().ToString() + "/"+textureName;
				_tex = Resources.Load(downloadLoadPath) as Texture;
				if (_tex == null)
				{
					Debug.LogError("Texture not in downloads??? " + downloadLoadPath);
				}
				else
				{
					return _tex;
				}
			}
			else
			{
				AssetBundle _bundle = LoadRemoteAsset.Instance.GetBundle(bundleName);
				if (_bundle == null)
				{
					Debug.Log("LoadTextureFromBundle " + bundleName + " stopped because asset bundle is null.");
				}
				else
				{
					Texture assetTexture = _bundle.Load(textureName, typeof(Texture)) as Texture;
					if (assetTexture != null)
					{
						return assetTexture;
					}
				}
			}

		}
		

		// Reaching this line always yields null, because each found texture has already been
		// returned.
		return _tex;
	}
	

	/// <summary>
	/// Serializable so defaultLevelInEditor appears and is saved in the inspector.
	/// </summary>
	[System.Serializable]
	public class SlotGameDefaultLevelSettings
	{		
		public bool disableSymbolSwapInEditor;
	}
}
