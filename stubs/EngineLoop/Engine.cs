// Part of the plain stand-in for the Unity engine: the frame loop that Unity would drive, for host/ and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineLoop
{
	public static class Engine
	{
		public static bool Verbose = Environment.GetEnvironmentVariable("ENGINE_VERBOSE") == "1";
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		// folders searched by Resources.Load for text files (TextAsset)
		public static readonly List<string> ResourceRoots = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
		public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage SystemLanguage = SystemLanguage.English;
		public static string DataPath { get; private set; } = Path.Combine(AppContext.BaseDirectory, "PlayerData");

		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static string loadedLevelName = "";
		internal static int loadedLevel;
		static string pendingScene;
		static bool pendingAdditive;
		static AsyncOperation pendingOp;
		const int MaxLines = 5000;

		// the live objects, in creation order (for the host's screen dump)
		public static IEnumerable<GameObject> GameObjects { get { return Runtime.live.FindAll(g => !g.destroyed); } }

		// destroys everything, empties the queues, sets Time to 0 and reloads PlayerPrefs from dataPath (if given)
		public static void Reset(string dataPath = null, bool clearRegistries = false)
		{
			// what the destroyed objects' OnDisable and OnDestroy make (a Localization for a last lookup) goes too
			for (int pass = 0; pass < 5 && Runtime.live.Exists(g => !g.destroyed); pass++)
				foreach (GameObject g in Runtime.live.ToArray())
					if (!g.destroyed && g.transform.parent == null) Runtime.DestroyNow(g);
			Runtime.live.Clear();
			Runtime.behaviours.Clear();
			Runtime.unstarted.Clear();
			Runtime.joints.Clear();
			Runtime.coroutines.Clear();
			Runtime.timers.Clear();
			Runtime.destroyQueue.Clear();
			Runtime.deferDepth = Runtime.assetDepth = 0;
			pendingScene = null;
			pendingOp = null;
			Time.now = Time.realNow = Time.levelLoadTime = Time.fixedNow = 0;
			Time.delta = Time.unscaledDelta = 0f;
			Time.scale = 1f;
			Time.frames = 0;
			Input.Clear();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			Application.logCallback = null;
			loadedLevelName = "";
			loadedLevel = 0;
			if (dataPath != null) DataPath = dataPath;
			PlayerPrefs.Reload();
			if (clearRegistries)
			{
				scenes.Clear();
				sceneOrder.Clear();
				resources.Clear();
			}
			lock (Log) Log.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
		}

		// a scene's contents, built by name when Application.LoadLevel asks for it; its index is the order of registration
		public static void RegisterScene(string name, Action build)
		{
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// loads a scene now (the host's start)
		public static void LoadScene(string name) { LoadNow(name, false, null); }

		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		// builds objects outside the scene (a prefab): no Awake, OnEnable or Update, not found by Find*; Instantiate makes live copies
		public static T BuildAsset<T>(Func<T> build) where T : Object
		{
			Runtime.assetDepth++;
			try { return build(); }
			finally { Runtime.assetDepth--; }
		}

		public static void SetScreen(int width, int height, float dpi = 160f) { Screen.Set(width, height, dpi); }

		// the player types text on the device's keyboard (opened by a tapped input) and presses done; false when none is open
		public static bool Type(string text) { return TouchScreenKeyboard.Type(text); }

		// the player leaves (true) or comes back to (false) the game: OnApplicationPause to every live script
		public static void Pause(bool paused) { Runtime.SendToAll("OnApplicationPause", paused); }

		// the key is down during the next frame and up the one after
		public static void PressKey(KeyCode key) { Input.Press(key); }

		// one frame: Start, FixedUpdate and the hinges' springs, Update, Invoke timers, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene load
		public static void Step(float dt = 1f / 30f)
		{
			Time.frames++;
			Time.unscaledDelta = dt;
			Time.delta = dt * Time.scale;
			Time.now += Time.delta;
			Time.realNow += dt;
			Input.BeginFrame();
			Runtime.RunStarts();
			for (int i = 0; i < 20 && Time.fixedNow + Time.fixedDelta <= Time.now + 1e-6; i++)
			{
				Time.fixedNow += Time.fixedDelta;
				Runtime.RunFrameMessage("FixedUpdate");
				foreach (HingeJoint joint in Runtime.joints.ToArray())
					if (!joint.destroyed && joint.go.activeInHierarchy) joint.Turn(Time.fixedDelta);
			}
			Runtime.RunFrameMessage("Update");
			Runtime.RunTimers();
			Runtime.RunCoroutines(false);
			Runtime.RunFrameMessage("LateUpdate");
			Runtime.RunCoroutines(true);
			Runtime.RunDestroyQueue();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadNow(name, pendingAdditive, pendingOp);
			}
			Runtime.Compact();
		}

		// steps until that much game time has passed (real time when the time scale is 0); while a request is on
		// the network, the frames take the time that they would take in the player
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			double game = Time.now, real = Time.realNow;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			while (Time.now - game < seconds - 1e-6 && !(Time.scale <= 0f && Time.realNow - real >= seconds - 1e-6))
			{
				Step(dt);
				while (WWW.inFlight > 0 && clock.Elapsed.TotalSeconds < Time.realNow - real)
					System.Threading.Thread.Sleep(1);
			}
		}

		public static void RunFrames(int frames, float dt = 1f / 30f)
		{
			for (int i = 0; i < frames; i++) Step(dt);
		}

		internal static void RequestLoad(string name, bool additive, AsyncOperation op)
		{
			pendingScene = name;
			pendingAdditive = additive;
			pendingOp = op;
		}

		static void LoadNow(string name, bool additive, AsyncOperation op)
		{
			if (!additive)
				foreach (GameObject g in Runtime.live.ToArray())
					if (!g.destroyed && !g.keepOnLoad && g.transform.parent == null) Runtime.DestroyNow(g);
			int index = sceneOrder.IndexOf(name);
			if (!scenes.TryGetValue(name, out Action build))
				Debug.LogError("No scene named '" + name + "': the host builds no such scene.");
			if (!additive)
			{
				loadedLevelName = name;
				loadedLevel = index;
				Time.levelLoadTime = Time.now;
			}
			Runtime.deferDepth++;
			try { build?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Runtime.deferDepth--; }
			if (Runtime.deferDepth == 0) Runtime.WakeAll();
			Runtime.SendToAll("OnLevelWasLoaded", index);
			if (op != null) op.done = true;
		}

		internal static void Write(string kind, object message, bool error)
		{
			string text = message is Exception e ? e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace : message == null ? "Null" : message.ToString();
			string line = kind == "Log" ? text : kind + ": " + text;
			lock (Log)
			{
				Log.Add(line);
				if (Log.Count > MaxLines) Log.RemoveRange(0, Log.Count - MaxLines);
				if (error)
				{
					Errors.Add(line);
					if (Errors.Count > MaxLines) Errors.RemoveRange(0, Errors.Count - MaxLines);
				}
			}
			if (Verbose) Console.Error.WriteLine(line);
			Application.LogCallback callback = Application.logCallback;
			if (callback != null)
			{
				LogType type = kind == "Warning" ? LogType.Warning : kind == "Error" ? LogType.Error : kind == "Exception" ? LogType.Exception : LogType.Log;
				try { callback(text, message is Exception ex ? ex.StackTrace ?? "" : "", type); }
				catch (Exception) { }
			}
		}
	}
}
