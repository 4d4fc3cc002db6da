using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using Host;
using Xunit;

// The engine stand-in has static state: every test that starts a program runs in this collection, one at a time.
[CollectionDefinition("Jobs", DisableParallelization = true)]
public class JobsCollection
{
}

// A program started in a fresh data folder, as a new player has it.
public sealed class Play : IDisposable
{
	public readonly Session Session;
	readonly string folder;
	readonly bool owned;

	// The day of the week that the tests play on, whatever the date: a Thursday, a day without a special, as is the
	// next (a test that runs over midnight).
	public const DayOfWeek Day = DayOfWeek.Thursday;

	// In its own new folder, or in the given one (which the caller then removes with Delete); the game's dice are
	// fixed, so that a test plays the same spins each time, and its calendar, so that it plays on the same day.
	// serverData changes the server's data (its "data" object) for this start.
	public Play(string program, string folder = null, int seed = 1, Action<JsonNode> serverData = null)
	{
		owned = folder == null;
		this.folder = folder ?? NewFolder();
		// the purchase handler keeps its first instance in a static, as one process of the game has it
		typeof(PurchasesHandler).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// and the models' registry, which each start fills
		((System.Collections.IDictionary)typeof(pririto.storage.ModelFactory).GetField("dataDefinitions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		// and the lobby's carousel its last stop
		typeof(UICarousel).GetField("lastStopRotation", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		// and the game services the achievements unlocked
		typeof(pririto.plugins.GameServicesPlugin).GetField("unlocked", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// the server reads its data at its start
		string content = GameServer.ContentFolder;
		GameServer.ContentFolder = OnDay(content, Path.Combine(this.folder, "server"), serverData);
		try { Session = Session.Start(program, this.folder); }
		finally { GameServer.ContentFolder = content; }
		UnityEngine.Random.seed = seed;
		SlotMachine.rand = new Random(seed);
		SlotsRNGGod.rand = new Random(seed);
		SlotsLiteGame.rand = new Random(seed);
		typeof(RandomSet).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Random(seed));
	}

	public void Dispose()
	{
		Session.Stop();
		if (owned) Delete(folder);
	}

	// The server's files copied into the folder, changed, and with its weekly specials moved by as many days as
	// today is past the tests' day, so that today has that day's specials.
	static string OnDay(string content, string folder, Action<JsonNode> change)
	{
		Directory.CreateDirectory(folder);
		foreach (string file in Directory.GetFiles(content))
			File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
		string data = Path.Combine(folder, "serverdata.json");
		JsonNode root = JsonNode.Parse(File.ReadAllText(data));
		if (change != null) change(root["data"]);
		int days = DateTime.Now.DayOfWeek - Day;
		foreach (KeyValuePair<string, JsonNode> special in root["data"]["specials"].AsObject())
			special.Value["weekday"] = ((DayOfWeek)(((int)Enum.Parse<DayOfWeek>((string)special.Value["weekday"]) + days + 7) % 7)).ToString();
		File.WriteAllText(data, root.ToJsonString());
		return folder;
	}

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "casino-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	public static void Delete(string folder)
	{
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}

// What a test reads off the screen.
public static class Labels
{
	// The text of the label on the named object (or in its children).
	public static string Text(this Session s, string nameOrPath)
	{
		UnityEngine.GameObject go = s.Find(nameOrPath);
		UILabel label = go == null ? null : go.GetComponent<UILabel>() ?? go.GetComponentInChildren<UILabel>();
		return label == null ? null : label.text;
	}
}
