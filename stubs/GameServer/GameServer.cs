// Stands in for the game's server: a small HTTP server on 127.0.0.1 that the game's config points at.
// It serves the game's remote data (knobs, specials, store items, power items, packages, locations,
// promotions, scrapbooks) from the serverdata.json it ships with, and its one picture (viral.png) as the
// viral image and the network games' icons; it keeps what the game sends it:
// each player's data (sync), their progress for restore by support id and link code, and duel scores. With a data folder it keeps all that in gameserver.json there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class GameServer
{
	const string STATE_FILE = "gameserver.json";
	static readonly object gate = new object();
	static readonly Random random = new Random();
	static HttpListener listener;
	static string stateFile;
	static Dictionary<string, object> remoteData;
	static Dictionary<string, object> state;

	// The folder that the server's own files ship in (serverdata.json, the viral image).
	public static string ContentFolder = Path.Combine(AppContext.BaseDirectory, "GameServer");

	// Starts the server on the port (0: a free one) and returns the port. dataFolder, if given, keeps
	// the server's state across runs.
	public static int Start(int port = 0, string dataFolder = null)
	{
		Stop();
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		remoteData = (Dictionary<string, object>)Parse(File.ReadAllText(Path.Combine(ContentFolder, "serverdata.json")));
		stateFile = dataFolder != null ? Path.Combine(dataFolder, STATE_FILE) : null;
		state = stateFile != null && File.Exists(stateFile) ? (Dictionary<string, object>)Parse(File.ReadAllText(stateFile)) : new Dictionary<string, object>();
		foreach (string table in new[] { "players", "duels" })
			if (!state.ContainsKey(table)) state[table] = new Dictionary<string, object>();

		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		HttpListener current = listener;
		Task.Run(() => Serve(current));
		return port;
	}

	public static void Stop()
	{
		if (listener == null) return;
		try { listener.Close(); } catch (Exception) { }
		listener = null;
	}

	static async Task Serve(HttpListener current)
	{
		while (current.IsListening)
		{
			HttpListenerContext context;
			try { context = await current.GetContextAsync().ConfigureAwait(false); }
			catch (Exception) { return; }
			try { Answer(context); }
			catch (Exception e) { Reply(context, 500, "application/json", Encoding.UTF8.GetBytes(Serialize(new Dictionary<string, object> { { "success", false }, { "error", e.Message } }))); }
		}
	}

	static void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		if (context.Request.HttpMethod == "GET" && (path.StartsWith("/viral/") || path.StartsWith("/network_games/")))
		{
			// its one picture, the viral image, also stands for the network games' icons
			string file = Path.Combine(ContentFolder, path.StartsWith("/viral/") ? Path.GetFileName(path) : "viral.png");
			if (File.Exists(file)) Reply(context, 200, "image/png", File.ReadAllBytes(file));
			else Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			return;
		}
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		Dictionary<string, object> request = (body.Length > 0 ? Parse(body) : null) as Dictionary<string, object> ?? new Dictionary<string, object>();
		Dictionary<string, object> response;
		lock (gate)
		{
			if (path == "/api/players/sync") response = Sync(request);
			else if (path == "/api/progress/import") response = Import(request);
			else if (path.StartsWith("/api/duels/")) response = Duel(path.Substring("/api/duels/".Length), request);
			else
			{
				Reply(context, 404, "application/json", Encoding.UTF8.GetBytes("{\"success\":false}"));
				return;
			}
			Save();
		}
		Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(Serialize(response)));
	}

	// The initial call and every data flush: the client's data is kept unless the server holds further
	// progress (level, then experience) and the client does not force it.
	static Dictionary<string, object> Sync(Dictionary<string, object> request)
	{
		Dictionary<string, object> players = Table("players");
		string id = Text(request, "id").Trim();
		Dictionary<string, object> record = null;
		if (id.Length > 0 && players.ContainsKey(id)) record = (Dictionary<string, object>)players[id];
		if (record == null)
		{
			if (id.Length == 0) id = NewId(players);
			record = new Dictionary<string, object> { { "id", id }, { "uuid", Text(request, "uuid") }, { "game", Text(request, "game") }, { "support", NewSupportId(players) }, { "link_code", NewLinkCode() } };
			players[id] = record;
		}
		Dictionary<string, object> sent = request.ContainsKey("player") ? request["player"] as Dictionary<string, object> : null;
		Dictionary<string, object> kept = record.ContainsKey("player") ? record["player"] as Dictionary<string, object> : null;
		if (sent != null && (kept == null || Truthy(request, "force") || Progress(sent).CompareTo(Progress(kept)) >= 0))
			record["player"] = sent;
		if (request.ContainsKey("device")) record["device"] = request["device"];

		return DataAnswer(record);
	}

	static Dictionary<string, object> Import(Dictionary<string, object> request)
	{
		string support = Text(request, "support").Trim();
		string linkCode = Text(request, "link_code").Trim();
		Dictionary<string, object> record = Table("players").Values.Cast<Dictionary<string, object>>().FirstOrDefault(r =>
			Text(r, "support") == support && string.Equals(Text(r, "link_code"), linkCode, StringComparison.OrdinalIgnoreCase) && r.ContainsKey("player"));
		if (record == null) return new Dictionary<string, object> { { "success", false }, { "error", "No progress saved under that support id and link code" } };
		return DataAnswer(record);
	}

	// A duel at a buy-in: the player's score meets the latest score that another player posted at that
	// buy-in or, when there is none yet, a house dueler's score drawn around the player's.
	static Dictionary<string, object> Duel(string buyin, Dictionary<string, object> request)
	{
		Dictionary<string, object> duels = Table("duels");
		if (!duels.ContainsKey(buyin)) duels[buyin] = new List<object>();
		List<object> scores = (List<object>)duels[buyin];
		string userId = Text(request, "user_id");
		long score = Number(request, "score");
		Dictionary<string, object> opponent = scores.Cast<Dictionary<string, object>>().LastOrDefault(s => Text(s, "user_id") != userId);
		string dueler;
		long duelerScore;
		if (opponent != null)
		{
			dueler = "Player " + Text(opponent, "user_id");
			duelerScore = Number(opponent, "score");
		}
		else
		{
			dueler = "House";
			duelerScore = (long)(Math.Max(score, 1) * (0.5 + random.NextDouble()));
		}
		scores.Add(new Dictionary<string, object> { { "user_id", userId }, { "score", score } });
		return new Dictionary<string, object> { { "success", true }, { "winner", score > duelerScore }, { "dueler", dueler }, { "dueler_score", duelerScore } };
	}

	static Dictionary<string, object> DataAnswer(Dictionary<string, object> record)
	{
		return new Dictionary<string, object> {
			{ "success", true },
			{ "player", PlayerAnswer(record) },
			{ "data", remoteData["data"] },
			{ "version", remoteData["version"] } };
	}

	static Dictionary<string, object> PlayerAnswer(Dictionary<string, object> record)
	{
		Dictionary<string, object> player = record.ContainsKey("player") ? new Dictionary<string, object>((Dictionary<string, object>)record["player"]) : new Dictionary<string, object>();
		player["id"] = record["id"];
		player["support"] = record["support"];
		player["link_code"] = record["link_code"];
		return player;
	}

	static (long, decimal) Progress(Dictionary<string, object> player)
	{
		decimal experience;
		decimal.TryParse(Text(player, "experience_bind"), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out experience);
		return (Number(player, "level"), experience);
	}

	static string NewId(Dictionary<string, object> players)
	{
		return (1000 + players.Count + 1).ToString();
	}

	static string NewSupportId(Dictionary<string, object> players)
	{
		while (true)
		{
			string support = random.Next(1000, 10000) + "-" + random.Next(1000, 10000) + "-" + random.Next(1000, 10000);
			if (!players.Values.Cast<Dictionary<string, object>>().Any(r => Text(r, "support") == support)) return support;
		}
	}

	static string NewLinkCode()
	{
		const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		char[] code = new char[6];
		for (int i = 0; i < code.Length; i++) code[i] = letters[random.Next(letters.Length)];
		return new string(code);
	}

	static Dictionary<string, object> Table(string name)
	{
		return (Dictionary<string, object>)state[name];
	}

	static void Save()
	{
		if (stateFile == null) return;
		Directory.CreateDirectory(Path.GetDirectoryName(stateFile));
		File.WriteAllText(stateFile, Serialize(state));
	}

	static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
	{
		context.Response.StatusCode = status;
		context.Response.ContentType = contentType;
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	static string Text(Dictionary<string, object> d, string key)
	{
		object value;
		return d.TryGetValue(key, out value) && value != null ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
	}

	static long Number(Dictionary<string, object> d, string key)
	{
		double number;
		return double.TryParse(Text(d, key), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number) ? (long)number : 0;
	}

	static bool Truthy(Dictionary<string, object> d, string key)
	{
		object value;
		return d.TryGetValue(key, out value) && value is bool && (bool)value;
	}

	static string Serialize(object value)
	{
		return JsonSerializer.Serialize(value);
	}

	static object Parse(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return Plain(document.RootElement);
	}

	static object Plain(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
			case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
