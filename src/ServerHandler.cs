using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's conversation with its server, over App.ApiRequester:
/// - the sync (initial call and each data flush) sends the player's data and gets back the player
///   as the server keeps it (the server keeps the further progress unless the flush forces the
///   client's) and the remote data for App.Storage (knobs, specials, store items…); then
///   App.OnServerUpdatedData runs and "OnServerUpdate" is posted (after a flush, "OnServerSync" too;
///   when it fails, "OnServerFailed");
/// - importProgress restores the progress saved under a support id and link code, and posts
///   "OnServerImportResponded" or "OnServerImportFailed".
/// Its object also runs the net client's requests, so it outlives scene loads.
/// </summary>
public class ServerHandler : MonoSingletonSelfGenerating<ServerHandler>
{
	public const string SYNC = "/api/players/sync";
	public const string IMPORT = "/api/progress/import";

	private static List<Award> awards = new List<Award>();

	/// <summary>
	/// The awards that the game granted the player; StoreReceiptTrigger gives each one once.
	/// </summary>
	public static List<Award> Awards
	{
		get
		{
			return awards;
		}
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void RequestInitialData()
	{
		App.ApiRequester.DoPost(SYNC, SyncData(false), OnInitialData);
	}

	/// <summary>
	/// Sends the player's data; forceOverwrite makes the server keep it even where it holds further
	/// progress (as after a reset).
	/// </summary>
	public void RequestDataFlush(bool forceOverwrite = true)
	{
		App.ApiRequester.DoPost(SYNC, SyncData(forceOverwrite), OnFlushed);
	}

	public void importProgress(string supportId, string linkCode)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("id", App.Player.id);
		data.Add("support", supportId);
		data.Add("link_code", linkCode);
		App.ApiRequester.DoPost(IMPORT, data, OnImported);
	}

	public void AddAward(Award award)
	{
		awards.Add(award);
	}

	private Dictionary<string, object> SyncData(bool forceOverwrite)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("id", App.Player.id);
		data.Add("uuid", App.Player.uuid);
		data.Add("game", App.Config.gamePathName);
		data.Add("force", forceOverwrite);
		data.Add("player", App.Player.Encode());
		data.Add("device", App.Player.GetDeviceProperties());
		return data;
	}

	private void OnInitialData(string endpoint, Dictionary<string, object> response)
	{
		if (Succeeded(response))
		{
			ApplyServerData(response);
		}
	}

	private void OnFlushed(string endpoint, Dictionary<string, object> response)
	{
		if (!Succeeded(response))
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OnServerFailed");
			return;
		}
		ApplyServerData(response);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnServerSync");
	}

	private void OnImported(string endpoint, Dictionary<string, object> response)
	{
		if (!Succeeded(response))
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OnServerImportFailed");
			return;
		}
		IDictionary player = response["player"] as IDictionary;
		App.Player.id = player["id"].ToString();
		App.Player.forceUpdateFromServer = true;
		ApplyServerData(response);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.PostNotification(this, "OnServerImportResponded");
	}

	private static bool Succeeded(Dictionary<string, object> response)
	{
		return response != null && response.ContainsKey("success") && (bool)response["success"];
	}

	private void ApplyServerData(Dictionary<string, object> response)
	{
		if (response.ContainsKey("player"))
		{
			App.Player.UpdateData(response["player"] as IDictionary);
		}
		if (response.ContainsKey("data"))
		{
			int version = response.ContainsKey("version") ? System.Convert.ToInt32(response["version"]) : 0;
			App.Storage.update(response["data"] as IDictionary, version);
			App.Storage.PostPlayerCreation(App.Player);
		}
		App.Player.SaveState();

		App app = App.objectContainer.GetComponent<App>();
		app.OnServerUpdatedData();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnServerUpdate");
	}
}
