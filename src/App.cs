using System;
using System.Collections.Generic;
using UnityEngine;
using pririto.net;
using pririto.storage;

/// <summary>
/// The heart of each program: its object starts the app as the game starts. It reads the game's
/// settings (Config, StoreConfig), loads the saved player or creates a new one, sets up analytics,
/// purchases, storage (with the models of DataPaths) and the net client, builds the AppComponents
/// of GameComponents and runs their lifecycle, makes the initial call to the server and calls
/// startApp. The statics are the app's services for the rest of the game.
/// A subclass gives the game's components, data paths and start; OnServerUpdatedData runs after
/// every server answer.
/// </summary>
public abstract class App : MonoBehaviour
{
	public static Player Player { get; set; }
	public static Config Config { get; set; }
	public static StoreConfig StoreConfig { get; set; }
	public static Tracker Tracker { get; set; }
	public static Purchases Purchases { get; set; }
	public static StorageManager Storage { get; set; }
	public static ApiRequester ApiRequester { get; set; }

	/// <summary>
	/// The object that holds the running App; it lives through scene loads.
	/// </summary>
	public static GameObject objectContainer;

	public PathologicalGames.SpawnPool nguiPool;

	protected bool initialServerCallDone = false;

	private List<AppComponent> components = new List<AppComponent>();

	public virtual bool LogServer
	{
		get
		{
			return false;
		}
	}

	public abstract List<Type> GameComponents { get; }

	/// <summary>
	/// What each component is built with: the game's name, then the name of the object that the
	/// native side sends its callbacks to.
	/// </summary>
	public abstract object[] GameComponentArguments { get; }

	/// <summary>
	/// The server's data paths that this game reads, with the model that holds each.
	/// </summary>
	public virtual Dictionary<string, Type> DataPaths
	{
		get
		{
			return new Dictionary<string, Type>();
		}
	}

	public abstract void startApp();

	/// <summary>
	/// Sets up the game's own handlers of the stored data, once Storage exists.
	/// </summary>
	public virtual void initCustomBackend()
	{
	}

	public virtual void OnServerUpdatedData()
	{
		if (initialServerCallDone)
		{
			UpdateComponents();
		}
		else
		{
			initialServerCallDone = true;
			InitialUpdateComponents();
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "OnDataReady");
	}

	/// <summary>
	/// The name that the game's settings are kept under: the one its components are built with.
	/// </summary>
	public virtual string GetGameName()
	{
		return GameComponentArguments[0] as string;
	}

	private void Awake()
	{
		if (objectContainer != null && objectContainer != gameObject)
		{
			Destroy(gameObject);
			return;
		}
		objectContainer = gameObject;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		if (objectContainer != gameObject)
		{
			return;
		}

		Config = new Config(GetGameName());
		StoreConfig = new StoreConfig(Config);
		Tracker = new Tracker();
		Purchases = new Purchases();
		ApiRequester = new ApiRequester(Config.GetServerURL(), LogServer);
		Storage = new StorageManager();
		foreach (KeyValuePair<string, Type> dataPath in DataPaths)
		{
			ModelFactory.AddDataType(dataPath.Key, dataPath.Value);
		}

		Player = ScriptableObject.CreateInstance<Player>();
		Player.Initialize();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerDataLoaded");

		initCustomBackend();

		foreach (Type type in GameComponents)
		{
			components.Add((AppComponent)Activator.CreateInstance(type, GameComponentArguments));
		}
		foreach (AppComponent component in components)
		{
			if (component.RunInMainThread)
			{
				component.initializeOnMainThread();
			}
		}

		ServerHandler.Instance.RequestInitialData();
		startApp();
		foreach (AppComponent component in components)
		{
			component.onStartApp();
		}
	}

	public void InitialUpdateComponents()
	{
		foreach (AppComponent component in components)
		{
			component.onInitialServerUpdate();
		}
	}

	public void UpdateComponents()
	{
		foreach (AppComponent component in components)
		{
			component.onServerUpdate();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		foreach (AppComponent component in components)
		{
			component.onApplicationPause(pauseStatus);
		}
	}
}
