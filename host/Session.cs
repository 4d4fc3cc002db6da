// The start: a program of the game started in a data folder, and what a player does with it: click an object,
// press a key, wait, look at the screen. The host's commands and the tests both go through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using EngineLoop;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public class Session
	{
		public static readonly string[] Programs = { "slots", "blackjack" };

		public readonly string Program;
		public readonly string DataFolder;
		public bool Quit { get { return quit || Engine.QuitRequested; } }
		bool quit;

		Session(string program, string dataFolder)
		{
			Program = program;
			DataFolder = dataFolder;
		}

		// Starts the program ("slots" or "blackjack") with its player and server state in dataFolder, and plays
		// until the server's first answer has arrived.
		public static Session Start(string program, string dataFolder)
		{
			Session session = new Session(program, dataFolder);
			Engine.Reset(dataFolder, true);
			Inspector.Clear();
			int port = GameServer.Start(0, dataFolder);
			Environment.SetEnvironmentVariable(Config.PORT_VARIABLE, port.ToString(CultureInfo.InvariantCulture));
			GameObject host = new GameObject("Host");
			Object.DontDestroyOnLoad(host);
			ServerProbe probe = host.AddComponent<ServerProbe>();
			// The app starts (the player, the settings, the first call to the server) on the first frame, before
			// the first scene's objects wake; the server's answer reaches them.
			string first;
			if (program == "slots")
			{
				first = SlotsScenes.Register();
				SlotsScenes.Boot();
			}
			else if (program == "blackjack")
			{
				first = BlackjackScenes.Register();
				BlackjackScenes.Boot();
			}
			else throw new ArgumentException("No program " + program + " (" + string.Join(", ", Programs) + ")");
			Engine.Step();
			Engine.LoadScene(first);
			session.WaitFor(() => probe.answers > 0, 10f);
			Engine.Run(1f);
			return session;
		}

		// Steps frames until done says so (real time passes for the server's answers), at most timeout real seconds.
		public bool WaitFor(Func<bool> done, float timeout)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(timeout);
			while (!done())
			{
				if (DateTime.UtcNow > end) return false;
				Engine.Step();
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		// One typed command; returns what the player is told.
		public string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return "";
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click": return Click(arg) ? "" : "can't click " + arg;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(arg, true, out key)) return "no key " + arg;
					Key(key);
					return "";
				case "wait":
					float seconds;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait <seconds>";
					Wait(seconds);
					return "";
				case "type": return Engine.Type(arg) ? Step() : "no text field is open";
				case "screen":
					int width, height;
					string[] size = arg.Split(new[] { ' ', 'x' }, StringSplitOptions.RemoveEmptyEntries);
					if (size.Length != 2 || !int.TryParse(size[0], out width) || !int.TryParse(size[1], out height)) return "screen <width> <height>";
					Engine.SetScreen(width, height);
					return Step();
				case "show": return Show();
				case "quit": Stop(); return "";
				default: return "commands: click <object name or path>, key <KeyCode>, type <text>, screen <width> <height>, wait <seconds>, show, quit";
			}
		}

		// A tap on the object (by name or path, or by the text or sprite that it shows), then one frame.
		public bool Click(string nameOrPath)
		{
			GameObject go = Find(nameOrPath);
			bool clicked = go != null && UICamera.Click(go);
			Engine.Step();
			return clicked;
		}

		// two frames for what was typed or turned to be taken in
		string Step()
		{
			Engine.RunFrames(2);
			return "";
		}

		public void Key(KeyCode key)
		{
			Engine.PressKey(key);
			Engine.RunFrames(2);
		}

		public void Wait(float seconds)
		{
			Engine.Run(seconds);
		}

		public void Stop()
		{
			if (quit) return;
			quit = true;
			Engine.Pause(true);
			PlayerPrefs.Save();
			GameServer.Stop();
		}

		// The active object with that name, or at that path ("A/B/C", from a root or any object); else the nearest
		// touchable object that shows that text or sprite.
		public GameObject Find(string nameOrPath)
		{
			List<GameObject> all = Objects().ToList();
			GameObject found = all.FirstOrDefault(g => Path(g) == nameOrPath || Path(g).EndsWith("/" + nameOrPath) || g.name == nameOrPath);
			if (found != null) return found;
			GameObject shown = all.FirstOrDefault(g => Shows(g) == nameOrPath);
			for (GameObject g = shown; g != null; g = g.transform.parent != null ? g.transform.parent.gameObject : null)
				if (g.GetComponent<Collider>() != null) return g;
			return shown;
		}

		// What the screen shows: the scene, the open windows, and every active label's text and sprite's name by path.
		public string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("scene: " + Application.loadedLevelName);
			s.AppendLine("windows: " + string.Join(", ", Windows()));
			foreach (GameObject g in Objects())
			{
				string text = Shows(g);
				if (!string.IsNullOrEmpty(text)) s.AppendLine(Path(g) + ": " + text);
			}
			return s.ToString();
		}

		public List<string> Windows()
		{
			OtherWindowsManager windows = Object.FindObjectOfType<OtherWindowsManager>();
			return windows == null ? new List<string>() : windows.GetActiveWindows().Select(w => w.name).ToList();
		}

		static string Shows(GameObject g)
		{
			UIWidget widget = g.GetComponent<UIWidget>();
			if (widget == null || !widget.enabled || widget.alpha <= 0.01f) return null;
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.GetComponent<UIPanel>() != null && t.GetComponent<UIPanel>().alpha <= 0.01f) return null;
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0) return label.text;
			UISprite sprite = g.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) return "[" + sprite.spriteName + "]";
			return null;
		}

		// The active objects, each after its parent, in the order of the hierarchy.
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject root in Engine.GameObjects.Where(g => g.transform.parent == null && g.activeSelf).ToList())
				foreach (GameObject g in Below(root)) yield return g;
		}

		static IEnumerable<GameObject> Below(GameObject g)
		{
			yield return g;
			for (int i = 0; i < g.transform.childCount; i++)
			{
				GameObject child = g.transform.GetChild(i).gameObject;
				if (child.activeSelf)
					foreach (GameObject below in Below(child)) yield return below;
			}
		}

		public static string Path(GameObject g)
		{
			return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
		}
	}

	// Counts the server's answers (the game posts OnServerUpdate after each).
	public class ServerProbe : MonoBehaviour
	{
		public int answers;

		void Awake()
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnServerUpdate");
		}

		void OnServerUpdate(Notification notification)
		{
			answers++;
		}
	}
}
