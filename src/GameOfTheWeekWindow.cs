/*
 * Popup for the promoted game, filled by init with the name, a formatted reward and an icon. The
 * icon comes from a local cache when present and otherwise from the server through ImageRequest. A
 * global installGameOfTheWeek event opens the game's package with a tracking source. That listener
 * is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using pririto.plugins;
using pririto.net;
using Com.EpixCode.Util.Events;
using Com.EpixCode.Util.Events.EpixEvents;

public class GameOfTheWeekWindow : MonoBehaviour
{
	[SerializeField] private UILabel gameNameLabel;
	[SerializeField] private UILabel rewardLabel;
	[SerializeField] private UITexture assetIconTexture;

	private string assetName;
	private string gamePackage;
	private bool imageLoaded;
	/// <summary>
	/// Counts image callbacks that arrive while the icon texture reference is missing.
	/// </summary>
	private int ghostNumber = 0;

	public void Awake()
	{
		EventExtension.AddGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton, EventPriority.NORMAL);
	}

	public void init(string gameName, string assetName, string gamePackage, decimal reward)
	{
		this.assetName = assetName;
		this.gamePackage = gamePackage;

		gameNameLabel.text = gameName;
		// The reward is formatted with Game.intFormat and then followed by the store's main
		// currency name.
		rewardLabel.text = reward.ToString(Game.intFormat) + " " + App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName;
		LoadAsset();
	}

	private void OnInstallButton(IEventObject obj)
	{
		Debug.Log("GameOfTheWeekWindow : installGameOfTheWeek");
		
		if(gamePackage != null)
		{
			InstalledAppsPlugin.OpenApp(gamePackage, "utm_source=gameoftheweek");
		}
	}

	private void LoadAsset()
	{
		string url = App.Config.GetServerURL() + "/network_games/" + assetName;
		// The cache key is the asset name with a prefix, so the same asset is downloaded once and
		// read locally afterwards.
		string local_id = "networkgameicon" + assetName;

		if(!ImageRequest.ImageInLocal(local_id))
		{
			// The request reports back to OnImageLoaded when the download finishes.
			ImageRequest png = new ImageRequest(url, local_id, OnImageLoaded);
		}
		else
		{
			if(assetName == null)
			{
				return;
			}

			// Stops a reload once a texture has already arrived for this window.
			if(imageLoaded)
			{
				return;
			}

			Debug.Log("Loading local " + local_id);
			OnImageLoaded(local_id, ImageRequest.LoadLocally(url, local_id));
		}
	}

	private void OnImageLoaded(string filename, Texture2D t)
	{
		// Set before the null check, so a failed load also counts as loaded and blocks a later
		// local reload.
		imageLoaded = true;

		if (t == null)
		{
			return;
		}

		if(assetIconTexture != null)
		{
			assetIconTexture.mainTexture = t;
			assetIconTexture.enabled = true;
		}
		else
		{
			ghostNumber++;
			Debug.LogError("Detected zombie ghost object " + ghostNumber + " time(s), this is OK but potential fix in VPoker as of 09 Mar 2015. Ask Sam/Alex.");
		}
	}

	private void OnDestroy()
	{
		EventExtension.RemoveGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton);
	}
}
