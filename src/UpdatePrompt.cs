using pririto.storage;

/// <summary>
/// Asks players on an older build than the server's newest to update. Init reads the update-prompt
/// knob ({ enabled, version, force, message, url }): when it is on and its version is newer than
/// this build's (DeviceIdPlugin.GetClientVersion), UpdateAppPrompt shows its message with a button
/// to its store page. A player is asked once about each version, which is kept in the player's stats;
/// a forced update is asked about every time, and its prompt has no close button.
/// </summary>
public static class UpdatePrompt
{
	public const string STATS_VERSION = "update_prompt_version";

	public static void Init(JsonDictionary config)
	{
		if (config == null || !config.getBool("enabled"))
		{
			return;
		}
		int latest = VersionCode(config.getString("version", "0"));
		if (latest <= VersionCode(DeviceIdPlugin.GetClientVersion()))
		{
			return;
		}
		bool force = config.getBool("force");
		if (!force && PlayerStatsVersion >= latest)
		{
			return;
		}
		PlayerStatsVersion = latest;
		UpdateAppPrompt.Show(config.getString("message", string.Empty), Localization.Localize("update_button", "Update"), config.getString("url", App.Config.recommenderUrl), force);
	}

	/// <summary>
	/// Sets the version the player was last asked about back to this build's, so a newer one is asked
	/// about again.
	/// </summary>
	public static void DebugResetPlayerStatsVersion()
	{
		PlayerStatsVersion = VersionCode(DeviceIdPlugin.GetClientVersion());
	}

	private static int PlayerStatsVersion
	{
		get
		{
			decimal version;
			return App.Player != null && App.Player.playerStats.TryGetValue(STATS_VERSION, out version) ? (int)version : 0;
		}
		set
		{
			if (App.Player != null)
			{
				App.Player.playerStats[STATS_VERSION] = value;
				App.Player.SaveState();
			}
		}
	}

	/// <summary>
	/// "a.b.c" as one number that orders versions: a * 10000 + b * 100 + c.
	/// </summary>
	private static int VersionCode(string version)
	{
		int code = 0;
		string[] parts = version.Split('.');
		for (int i = 0; i < 3; i++)
		{
			int part = 0;
			if (i < parts.Length)
			{
				int.TryParse(parts[i], out part);
			}
			code = code * 100 + part;
		}
		return code;
	}
}
