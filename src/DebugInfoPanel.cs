/*
 * Shows an on-screen debug readout built from NGUI labels. One hidden template label is cloned for
 * each named entry, and the clones are kept in infoLabels by name and laid out by the table. Start
 * adds game, level, screen, time, language, font and ad entries, and Update rewrites the changing
 * ones every frame. UpdateInfo creates any entry not yet added, and Clear destroys all clones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DebugInfoPanel : MonoBehaviour 
{
	[SerializeField] public UILabel label;
	[SerializeField] public UITable table;
	
	private Localization localization;
	
	protected string infoText = string.Empty;
	/// <summary>
	/// One label per entry name; AddInfo refuses a name that is already present and logs an error.
	/// </summary>
	protected Dictionary<string, UILabel> infoLabels = new Dictionary<string, UILabel>();
	
	void Start()
	{
		localization = FindObjectOfType(typeof(Localization)) as Localization;
		// The template stays hidden, and AddInfo activates each clone instead.
		NGUITools.SetActive(label.gameObject, false);
		
		AddInfo("Game Name", SlotsLiteConstants.getGame().ToString(), false);
		AddInfo("Current Machine/Level", CurrentLevelInfo(), false);
		UpdateInfo("Screen Size", ScreenInfo());
		AddInfo("Time Since Start", Time.time.ToString("n2"), false);
		AddInfo("System Language Info", LanguageInfo());
		AddInfo("Font Info", FontInfo());
		AddInfo("Video Ad Info", VideoAdInfo(), false);
		AddInfo("Ads Info", AdInfo());
		
		table.Reposition();
	}
	
	/// <summary>
	/// Rebuilds every string and repositions the table each frame, including a search of all loaded
	/// fonts.
	/// </summary>
	void Update()
	{
		UpdateInfo("Screen Size", ScreenInfo());
		UpdateInfo("Time Since Start", Time.time.ToString("n2"));
		UpdateInfo("System Language Info", LanguageInfo());
		UpdateInfo("Font Info", FontInfo());
		UpdateInfo("Video Ad Info", VideoAdInfo(), false);
		UpdateInfo("Ads Info", AdInfo(), false);
		table.Reposition();
	}

	string VideoAdInfo()
	{
		return 
			"[44ffff]%%%%%%% VIDEOS INFO %%%%%%%[-] \n " +
			"AdsWrapper.videoRewardsAvailable(): " + AdsWrapper.VideoRewardsAvailable() + " ... \n " +
			"***** Application.isEditor: " + Application.isEditor + "\n " +
			"***** AdsWrapper.IsPurchaser(): " + AdsWrapper.IsPurchaser() + "\n " +
			"***** AdsWrapper.videoRewardsCount: " + AdsWrapper.videoRewardsCount + "\n "+ 
			"SponsorPayPluginManager.OffersAvailable: " + SponsorPayPlugin.OffersAvailable;
	}

	string AdInfo()
	{
		return 
		"[" + 
		"[44ffff]####### ADS INFO #######[-] \n " + 
		"AdsWrapper.initialized: " + AdsWrapper.initialized + "\n " + 
		"AdsWrapper.gamesPlayed (no-win spins): " + AdsWrapper.gamesPlayed + "\n " + 
		"AdsWrapper.gamesToShowInterstitials: " + AdsWrapper.GamesToShowInterstitials + "\n" + 
		"$%$%$%$%$%$%$%$%$%$%$ AdsWrapper.InterstitialOOCEnabled(): " + AdsWrapper.InterstitialOOCEnabled() + "\n " + 
		"AdsWrapper.InterstitialAdsEnabled(): " + AdsWrapper.InterstitialAdsEnabled() + " ... \n " + 
		"~~~~~ AdsWrapper.initialized: " + AdsWrapper.initialized + "\n " + 
		"~~~~~ AdsWrapper.IsPurchaser(): " + AdsWrapper.IsPurchaser() + "\n " +
		"~~~~~ NoAdsPurchaseManager.PurchasedRemoveAds: " + RemoveAdsPurchasedHandler.PurchasedRemoveAds + "\n " +
		"~~~~~ AdsWrapper.specificGameLogic() [FEATURE LOCKER 'ADS']: " + AdsWrapper.CanShowAds() + "\n" +
		"App.Player.TotalPurchase: " + App.Player.TotalPurchase + "\n";
	}

	/// <summary>
	/// Width x height plus aspect ratio to three decimals, so 1920x1080 gives 1.778. The [999999]
	/// and [-] parts are NGUI colour tags that start grey text and end it.
	/// </summary>
	private string ScreenInfo()
	{
		return Screen.width.ToString() + "x" + Screen.height.ToString()
				 + " [999999]AR: " + ((Screen.width) / (float)Screen.height).ToString("n3") + "[-]";
	}
	
	private string FontInfo()
	{
		// FindObjectsOfTypeAll also returns fonts that are not in the scene. Dynamic fonts and
		// reference fonts (those with a replacement) get their own colour and marker.
		UnityEngine.Object[] fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
		string t = "\nUIFonts (" + fonts.Length + ")\n ";
		foreach( UIFont f in fonts )
		{
			if (f.isDynamic)
				t += "[ffccdd]" + f.name + "(dynamic)[-]\n";
			else if (f.replacement != null)
				t +=  "[bbbbcc]" + f.name + "(ref)[-]\n";
			else
				t += f.name + "\n";
		}
		return t;
	}
	
	/// <summary>
	/// Rewrites most entries at once without waiting for Update. It leaves the language entry alone
	/// and does not reposition the table.
	/// </summary>
	public void DebugInfoPanelInitialRefresh()
	{
		UpdateInfo("Screen Size", ScreenInfo());
		UpdateInfo("Time Since Start", Time.time.ToString("n2"), false);
		UpdateInfo("Font Info", FontInfo());
		UpdateInfo("Video Ad Info", VideoAdInfo(), false);
		UpdateInfo("Ads Info", AdInfo());
	}
	
	private string LanguageInfo()
	{
		// Shows the i18n PlayerPrefs value that the language buttons write, next to the OS
		// language and the .NET culture names.
		return "\nSystem Language : " + Application.systemLanguage.ToString() + "\n System CultureInfo : "
		+ System.Globalization.CultureInfo.CurrentCulture.Name + " / " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name 
		+ "\n System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name 
		+ "\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n")
		+ "\n Localization: " + localization.currentLanguage;
	}
	
	/// <summary>
	/// In the main menu this shows fixed text; in any other scene it reads
	/// LevelManager.CurrentLevel.
	/// </summary>
	private string CurrentLevelInfo()
	{
		if (SlotsLiteGame.currentScene != SlotsLiteGame.GameScenes.mainMenu)
			return "\n[ff4499]" + LevelManager.CurrentLevel.levelName + "[-]\n  [999999]price:[-] " + LevelManager.CurrentLevel.price.ToString("0.00")
					+ "  [999999]hasPowerSpins:[-] " + LevelManager.CurrentLevel.hasPowerSpins.ToString() 
					+ "  [999999]miniGame:[-] " + LevelManager.CurrentLevel.miniGame.ToString();
		return "(Main Menu)";
	}
	
	private string GetActiveWindows()
	{
		return "[999999]Active windows: [-]" + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount() + "\n"
				+ "[999999]Queued Windows: [-]" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount() + "\n"
				+ "[5555ff]" + AbstractWindowsManager.Instance.DebugGetCurrentWindowName() + "[-]\n"
				+ AbstractWindowsManager.Instance.DebugGetQueuedWindowsList();
	}
	
	public void AddInfo(string name, string text = "", bool showName = true)
	{
		if( infoLabels.ContainsKey( name ) )
		{
			Debug.LogError("AddInfo() : info label " + name + " already exists. Not adding twice.");
			return;
		}
		
		// Clones the template under the template's own parent, next to the other entries.
		GameObject infoObj = NGUITools.AddChild(label.transform.parent.gameObject, label.gameObject );
		// The prefix is the zero-padded entry index plus a space, such as "0003 Font Info", so
		// sorting children by name keeps the order in which entries were added.
		infoObj.name = infoLabels.Count.ToString("0000 ") + name;
		
		UILabel info = infoObj.GetComponent<UILabel>();
		NGUITools.SetActive(infoObj.gameObject, true);
		if (showName)
			info.text = "[44ffff]" + name + " : [-]" + text;
		else
			info.text = text;
		info.MakePixelPerfect();
		infoLabels.Add(name, info);
	}
	
	protected void UpdateInfo(string name, string text, bool showName = true)
	{
		if( infoLabels.ContainsKey( name ) == false)
		{
			// A missing entry is first created with its name shown, and its text is then
			// overwritten below according to showName.
			AddInfo(name, text);
		}
		UILabel info = infoLabels[name];
		if (showName)
			info.text = "[44ffff]" + name + " : [-]" + text;
		else
			info.text = text;
	}
	
	public void Clear()
	{	
		foreach (string key in infoLabels.Keys)
		{
			// Skips labels whose objects were already destroyed, which Unity reports as null.
			if (infoLabels[key] != null)
			{
				Destroy(infoLabels[key].gameObject);
			}
		}
		infoLabels.Clear();
		
		table.Reposition();
	}
}
