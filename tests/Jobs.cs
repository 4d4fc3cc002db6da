using System;
using System.IO;
using System.Reflection;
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

	// In its own new folder, or in the given one (which the caller then removes with Delete); the game's dice are
	// fixed, so that a test plays the same spins each time.
	public Play(string program, string folder = null, int seed = 1)
	{
		owned = folder == null;
		this.folder = folder ?? NewFolder();
		// the purchase handler keeps its first instance in a static, as one process of the game has it
		typeof(PurchasesHandler).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Session = Session.Start(program, this.folder);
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
