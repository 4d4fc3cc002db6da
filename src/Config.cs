using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The game's settings, read from Resources/config.json: the server this machine runs for the
/// game (its host and port; the environment variable GAME_SERVER_PORT overrides the port), and for
/// each game, by its name, its names, product ids and other keys (Key), the Facebook app id, the
/// viral texts and images and the store page URLs.
/// </summary>
public class Config
{
	public const string RESOURCE = "config";
	public const string PORT_VARIABLE = "GAME_SERVER_PORT";

	public string gameName;
	public string gamePathName;
	public string facebook_app_id;
	public string recommenderUrl;
	public string facebookRecommenderUrl;
	public string facebookViralText;
	public string facebookViralImage;
	public string twitterViralText;
	public string twitterViralImage;
	public string pinterestViralText;
	public string pinterestViralImage;
	public string smsViralText;
	public string emailSubjectViralText;
	public string emailBodyViralText;

	private string serverUrl;
	private IDictionary keys;
	private IDictionary game;

	public Config(string name)
	{
		TextAsset asset = Resources.Load(RESOURCE, typeof(TextAsset)) as TextAsset;
		IDictionary settings = Json.Deserialize(asset.text) as IDictionary;
		game = (settings["games"] as IDictionary)[name] as IDictionary;
		keys = game["keys"] as IDictionary;

		IDictionary server = settings["server"] as IDictionary;
		string port = Environment.GetEnvironmentVariable(PORT_VARIABLE);
		if (string.IsNullOrEmpty(port))
		{
			port = server["port"].ToString();
		}
		serverUrl = "http://" + server["host"] + ":" + port;

		gameName = Read("gameName");
		gamePathName = Read("gamePathName");
		facebook_app_id = Read("facebook_app_id");
		recommenderUrl = Read("recommenderUrl");
		facebookRecommenderUrl = Read("facebookRecommenderUrl");
		facebookViralText = Read("facebookViralText");
		facebookViralImage = Read("facebookViralImage");
		twitterViralText = Read("twitterViralText");
		twitterViralImage = Read("twitterViralImage");
		pinterestViralText = Read("pinterestViralText");
		pinterestViralImage = Read("pinterestViralImage");
		smsViralText = Read("smsViralText");
		emailSubjectViralText = Read("emailSubjectViralText");
		emailBodyViralText = Read("emailBodyViralText");
	}

	/// <summary>
	/// A product id or other key of the game; empty when the settings lack it.
	/// </summary>
	public string Key(string key)
	{
		return keys.Contains(key) ? keys[key].ToString() : string.Empty;
	}

	public string GetServerURL()
	{
		return serverUrl;
	}

	/// <summary>
	/// A list setting of the game (an empty one when the settings lack it).
	/// </summary>
	public List<string> List(string setting)
	{
		List<string> values = new List<string>();
		if (game[setting] is IList)
		{
			foreach (object value in (IList)game[setting])
			{
				values.Add(value.ToString());
			}
		}
		return values;
	}

	public string Read(string setting)
	{
		return game.Contains(setting) ? game[setting].ToString() : string.Empty;
	}
}
