/*
 * Keeps one player's saved state, including currencies, power-ups, ten high scores, scrapbooks,
 * hatching eggs and a "more games" bonus timestamp. The constructor either seeds defaults or reads
 * everything back from PlayerPrefs. Save writes it all back under the same keys and flushes.
 * Encode builds the upload payload, while Update and UpdateData merge a server diff and then tell
 * listeners that data arrived. Scrapbooks are held as nested dictionaries whose "available" entry
 * is a UTC DateTime and whose "scraps" entry is a List<int>. Eggs map an integer id to a UTC hatch
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;
using pririto.plugins;
using pririto.storage;

[System.Serializable]
public class PlayerProperties
{
    /// <summary>
    /// One key name is shared by the upload payload, the server diff and PlayerPrefs, so all three
    /// stay in step.
    /// </summary>
    private const string last_more_games_key = "last_more_games";

    public int coins = 10;
    public int keys = 10;
    public int freeEgg = 0;
    public bool receivedHDAward = false;
    public Dictionary<string, int> powerups = new Dictionary<string, int> ();
    [SerializeField]
    private Dictionary<string, Dictionary<string, object>> scrapbooks = new Dictionary<string, Dictionary<string, object>> ();
    [SerializeField]
    private Dictionary<int, DateTime> eggs = new Dictionary<int, DateTime> ();
    
    private string _profile_name = "default";
    public int lifetimeTournaments = 0;
    
    [SerializeField]
    public int profile_avatar_id = 1;
    public string offline_fb_id = string.Empty;
    
    private bool newSession,  firstSession;
    
    /// <summary>
    /// Always ten slots. Missing entries stay zero after parsing.
    /// </summary>
    public decimal[] highScores = new decimal[10];

    private bool firstTimeAds = true;

    public decimal rank_goal;

    public DateTime last_more_games_bonus = JsonDictionary.UnixTimeZero;

    
    //-----------------------------------------------------------------------------
    // CTOR
    //-----------------------------------------------------------------------------    
    public PlayerProperties (bool isPlayerNew)
    {
        // New players get defaults and are marked as a first session. Everyone else is rebuilt
        // from PlayerPrefs.
        if (isPlayerNew) {
            CreateNew ();
        } else {
            LoadFromLocal ();
        }
        // NewSession reports this as true once, then clears it.
        newSession = true;
    }
    
    public void Encode (ref Dictionary<string, object> jsonPlayer)
    {
        // Dictionary.Add throws on duplicate keys, so the caller must pass a dictionary that lacks
        // these keys.
        jsonPlayer.Add ("coins", coins);
        jsonPlayer.Add ("keys", keys);
        jsonPlayer.Add ("powerups", powerups);
        jsonPlayer.Add (last_more_games_key, last_more_games_bonus.ToString());
    
        EditorLog ("ENCODE ~ last_more_games, " + last_more_games_bonus.ToString ());

        // High scores go in as a JSON string nested inside the payload. ParseHighScores expects
        // the same string form back.
        jsonPlayer.Add ("high_scores", Json.Serialize (highScores));

    }

    public void UpdateData(IDictionary diff)
    {
        // Only the bonus timestamp is merged here. Currencies and scores stay untouched and no
        // notification is posted.
        SetLastMoreGamesFromDiff(diff);
    }
    
    public void Update (IDictionary diff)
    {
        // The non-generic IDictionary indexer returns null for an absent key, so a diff without
        // "keys" or "coins" keeps the current value.
        keys = (diff ["keys"] != null) ? int.Parse (diff ["keys"].ToString ()) : keys;
        coins = (diff ["coins"] != null) ? int.Parse (diff ["coins"].ToString ()) : coins;
        
        SetLastMoreGamesFromDiff(diff);

        if (diff.Contains ("high_scores")) {
            ParseHighScores (diff ["high_scores"].ToString ());
        }

        // A failing listener is logged rather than thrown, so the merged values above are kept.
        try {
            NotificationCenter.DefaultCenter.PostNotification (null, "OnServerDataReceived");
        } catch (Exception e) {
            Debug.LogError ("PlayerProperties.Update : " + e.Message + ", " + e.StackTrace);
        }
    }
    
    public bool ReceivedHDGift ()
    {
        // One-shot flag: the first call after it is set returns true and clears it, and later
        // calls return false.
        if (receivedHDAward) {
            receivedHDAward = false;
            return true;
        }
        return false;
    }
    
    public void AddScrapbook (string key, DateTime availableWhen)
    {
        // Replaces any existing scrapbook with the same key, which empties its collected scraps.
        scrapbooks [key] = new Dictionary<string, object>{
            {"available", availableWhen},
            {"scraps", new List<int>()}
        };

        Debug.LogWarning("Finished adding a scrapbook to the player " + 
                      Json.Serialize(scrapbooks[key]));
    }
    
    public void AddScrapPiece (string scrapbookId, int piece)
    {
        // Throws KeyNotFoundException if the scrapbook id is unknown. Adding a piece already
        // present does nothing.
        if (!(Scrapbooks [scrapbookId] ["scraps"] as IList).Contains (piece)) {
            (Scrapbooks [scrapbookId] ["scraps"] as IList).Add (piece);
        }
    }
    
    public string GetCurrentScrapbook ()
    {
        // Only scrapbooks whose "available" time has passed are candidates. With none, the result
        // is null.
        IDictionary available = GetAvailableScrapbooks ();
        
        if (available.Keys.Count == 0)
            return null;
        
        var enumerator = (available.Keys as IEnumerable).GetEnumerator ();
        enumerator.MoveNext ();
        string fastestId = (enumerator.Current as string);
        
        // Keeps the candidate with the latest "available" time. For example, with A at day 1 and B
        // at day 3, B is returned.
        foreach (var pair in available as Dictionary<string,object>) {
            var goalScrap = pair.Value as Dictionary<string, object>;
            var curScrap = available [fastestId] as Dictionary<string, object>;
            
            if ((DateTime)goalScrap ["available"] > (DateTime)curScrap ["available"]) {
                fastestId = pair.Key;
            }
        }
        return fastestId;
    }
    
    public TimeSpan GetRemainingTimeForScrapbook ()
    {
        // Needs at least one available scrapbook, because a null id makes the dictionary lookup
        // throw.
        var goal = Scrapbooks [GetCurrentScrapbook ()];
        
        // A scrapbook's window ends seven days after it becomes available. The result is negative
        // once that window has passed.
        DateTime nextAvailable = ((DateTime)goal ["available"]).AddDays (7);
        TimeSpan diff = nextAvailable - DateTime.UtcNow;
        
        return diff;
    }
    
    public List<int> GetPlayerScrapsForScrapbook (string id)
    {
        if (scrapbooks.ContainsKey (id)) {
            // Returns the live list, so changes by the caller alter the stored scraps. An unknown
            // id gives null.
            return scrapbooks [id] ["scraps"] as List<int>;
        }
        return null;
    }
    
    public IDictionary GetAvailableScrapbooks ()
    {
        IDictionary list = new Dictionary<string, object> ();
        
        foreach (var pair in scrapbooks) {
            if (DateTime.UtcNow > (DateTime)pair.Value ["available"]) {
                // The inner dictionaries are added by reference, not copied.
                list.Add (pair.Key, pair.Value);
            }
        }
        
        return list;
    }

    private void ParseScrapbooks (IDictionary objects)
    {
        // Rebuilds the whole map so that stored JSON strings and numbers become the DateTime and
        // List<int> types the other methods cast to.
        scrapbooks = new Dictionary<string, Dictionary<string, object>> ();

        foreach (KeyValuePair<string, object> pair in objects as Dictionary<string, object>) {
            
            string key = pair.Key;
            List<int> placeholderList = new List<int>();
            Dictionary<string, object> dict = new Dictionary<string, object> ();
            // The date comes back as text from JSON and is parsed into a DateTime.
            DateTime parsedDate;
            DateTime.TryParse ((pair.Value as IDictionary) ["available"].ToString (), out parsedDate);

            dict.Add ("scraps", placeholderList);
            dict.Add ("available", parsedDate);


            IList scraps = (pair.Value as IDictionary) ["scraps"] as IList;
            foreach (object scrap in scraps) {
                (dict ["scraps"] as List<int>).Add (int.Parse (scrap.ToString()));
            }
            
            scrapbooks [key] = dict;
        }
    }
    
    public void AddEgg ()
    {
        // GetMaxId returns 0 for an empty map, so the first egg gets id 1.
        int id = GetMaxId (eggs);
        id++;
        
        DateTime when = DateTime.UtcNow.AddSeconds (GetRandomSeconds ());
        eggs.Add (id, when);
        
        // The local notification fires ten seconds before the hatch time.
        LocalNotificationsPlugin.PostNotification (NotificationType.EGG_HATCH, when.AddSeconds (-10));
    }
    
    public int GetRandomSeconds ()
    {
        int baseSecond = 24 * 3600; //One day
        // Random.value lies in [0, 1], so the delay ranges from 86,400 to 264,400 seconds. For
        // example, 0.5 gives 86,400 + 89,000 = 175,400.
        baseSecond += (int)(UnityEngine.Random.value * (89 * 1000) * 2);
        return baseSecond;
    }

    
    public void RemoveEgg (int id)
    {
        // Removing an unknown id is a no-op.
        if (eggs.ContainsKey (id)) {
            eggs.Remove (id);
        }
    }
    
    private int GetMaxId (Dictionary<int, DateTime> collect)
    {
        int max = 0;
        
        foreach (var pair in collect) {
            if (pair.Key > max) {
                max = pair.Key;
            }
        }
        
        return max;
    }
    
    private void ParseEggs (IDictionary objects)
    {
        eggs = new Dictionary<int, DateTime> ();

        foreach (KeyValuePair<string, object> pair in objects as Dictionary<string, object>) {
            
            // JSON object keys are strings, so ids are parsed back to int.
            int key = int.Parse (pair.Key);
            DateTime value;
            DateTime.TryParse (pair.Value.ToString (), out value);
            
            eggs.Add (key, value);
        }
    }
    
    private void ParseHighScores (string scores = null)
    {
        // Resets to ten zeros before reading, so a shorter list leaves trailing zeros. For
        // example, "[500,300]" gives 500, 300 and then eight zeros.
        highScores = new decimal[10];
        for (int i = 0; i < highScores.Length; ++i) {
            highScores [i] = new decimal (0);
        }
        
        // A server string takes priority. With no argument, the copy saved in PlayerPrefs is used,
        // and with neither all scores stay zero.
        if (scores != null) {
            IList parsed = Json.Deserialize (scores) as IList;
            
            for (int i = 0; i < parsed.Count; ++i) {
                object score = parsed [i];
                // Entries beyond the tenth are ignored.
                if (i < highScores.Length) {
                    highScores [i] = int.Parse (score.ToString ());
                }
            }
        } else if (PlayerPrefs.HasKey ("player_high_score")) {
            IList parsed = Json.Deserialize (PlayerPrefs.GetString ("player_high_score", "[]")) as IList;
            
            for (int i = 0; i < parsed.Count; ++i) {
                object score = parsed [i];
                if (i < highScores.Length) {
                    highScores [i] = int.Parse (score.ToString ());
                }
            }
        }
    }
    
    private void CreateNew ()
    {
        coins = Economy.initialCoins;
        keys = Economy.initialKeys;
        powerups = new Dictionary<string, int> ();
        scrapbooks = new Dictionary<string, Dictionary<string, object>> ();
        eggs = new Dictionary<int, DateTime> ();
        freeEgg = 0;
        _profile_name = "Player";
        profile_avatar_id = 0;
        highScores = new decimal[10];
        lifetimeTournaments = 0;
        offline_fb_id = string.Empty;
        firstSession = true;
    }
    
    private void LoadFromLocal ()
    {
        // Absent keys fall back to zero, empty collections or the stated defaults. firstTimeAds
        // defaults to true.
        coins = PlayerPrefs.GetInt ("player_coins", 0);
        keys = PlayerPrefs.GetInt ("player_keys", 0);
        ParseScrapbooks (Json.Deserialize (PlayerPrefs.GetString ("player_scrapbooks", "{}")) as IDictionary);
        ParseEggs (Json.Deserialize (PlayerPrefs.GetString ("player_eggs", "{}")) as IDictionary);
        freeEgg = PlayerPrefs.GetInt ("player_free_egg", 0);
        powerups = new Dictionary<string, int> ();
        foreach (DictionaryEntry entry in Json.Deserialize (PlayerPrefs.GetString ("player_powerups", "{}")) as IDictionary) {
            powerups [entry.Key.ToString ()] = int.Parse (entry.Value.ToString ());
        }
        
        _profile_name = PlayerPrefs.GetString ("player_profile_name", "Player");
        profile_avatar_id = PlayerPrefs.GetInt ("player_profile_avatar_id", 0);
        lifetimeTournaments = PlayerPrefs.GetInt ("player_lifetime_tournaments", 0);
        offline_fb_id = PlayerPrefs.GetString ("player_offline_fb_id", string.Empty);
        
        firstTimeAds = PlayerPrefs.GetInt ("player_first_time_ads", 1) > 0 ? true : false;
        
        // Called with no argument so that scores come from the PlayerPrefs copy written by Save.
        ParseHighScores ();

        LoadLastMoreGamesFromLocal();
    }
    
    public void Save ()
    {
        PlayerPrefs.SetInt ("player_coins", coins);
        PlayerPrefs.SetInt ("player_keys", keys);
        PlayerPrefs.SetString ("player_powerups", Json.Serialize (powerups));
        // Scrapbooks and eggs are stored as JSON and read back by ParseScrapbooks and ParseEggs,
        // which parse the dates from text.
        PlayerPrefs.SetString ("player_scrapbooks", Json.Serialize (Scrapbooks));
        PlayerPrefs.SetString ("player_eggs", Json.Serialize (Eggs));
        PlayerPrefs.SetInt ("player_free_egg", freeEgg);
        
        PlayerPrefs.SetString ("player_profile_name", profile_name);
        PlayerPrefs.SetInt ("player_profile_avatar_id", profile_avatar_id);
        PlayerPrefs.SetInt ("player_lifetime_tournaments", lifetimeTournaments);
        
        PlayerPrefs.SetString ("player_high_score", Json.Serialize (highScores));
        PlayerPrefs.SetString ("player_offline_fb_id", offline_fb_id);
        
        PlayerPrefs.SetInt ("player_first_time_ads", firstTimeAds ? 1 : 0);
        
        SaveLastMoreGamesToLocal();
    
        // The SetX calls above only stage values, and this call writes them to disk.
        PlayerPrefs.Save ();
    }
    
    //-----------------------------------------------------------------------------
    // PROPS
    //-----------------------------------------------------------------------------
    public Dictionary<string, Dictionary<string, object>> Scrapbooks {
        get{ 
            return this.scrapbooks;
        }
    }
    
    public Dictionary<int, DateTime> Eggs {
        get{ 
            return this.eggs;
        }
    }
    
    public string profile_name {
        get { return _profile_name; }
        set { 
            // Saves the whole profile only when the name actually changes. Setting the same name
            // writes nothing.
            if (_profile_name != value) {
                _profile_name = value;
                Save ();
            } else {
                _profile_name = value;
            }
        }
    }
    
    public int LifetimeTournaments {
        set {
            lifetimeTournaments = value;
        }
        get {
            return lifetimeTournaments;
        }
    }
    
    public bool NewSession {
        get{
            // Reads and clears in one step, so only the first read after construction sees true.
            bool session = newSession;
            newSession = false;
            return session;
        }
    }
    
    public bool FirstTimeAds {
        get { return firstTimeAds; }
        set { firstTimeAds = value; }
    }
    
    public bool isFirstSession {
        get { return firstSession; }
    }



    private void SetLastMoreGamesFromDiff(IDictionary diff)
    {
        EditorLog(">> SETTING LAST MORE GAMES FROM DIFF...");
        // A server value is applied only while the timestamp still equals JsonDictionary.UnixTimeZero.
        // Otherwise the local value is kept.
        if(last_more_games_bonus == JsonDictionary.UnixTimeZero)
        {
            if(diff.Contains(last_more_games_key))
            {
                EditorLog(diff[last_more_games_key].ToString());
                last_more_games_bonus = DateTime.Parse(diff[last_more_games_key].ToString());
            }
            else
            {
                EditorLog("...NOPE...");
                // Without a server value, the bonus is treated as taken exactly 24 hours ago.
                last_more_games_bonus = DateTime.UtcNow.AddSeconds(-(24 * 3600));
            }
        }
        
        EditorLog("<< " + last_more_games_bonus.ToString());
    }


    private void SaveLastMoreGamesToLocal()
    {
        // Stored as DateTime.ToString text and read back with DateTime.TryParse in
        // LoadLastMoreGamesFromLocal.
        PlayerPrefs.SetString(last_more_games_key, last_more_games_bonus.ToString());
    }

    private void LoadLastMoreGamesFromLocal()
    {
        // With no saved key, the field keeps its initial value.
        if(PlayerPrefs.HasKey(last_more_games_key))
        {
            DateTime.TryParse(PlayerPrefs.GetString(last_more_games_key), out last_more_games_bonus);
        }
    }

    private static void EditorLog(string s)
    {
        if(Application.isEditor)
        {
            Debug.LogWarning("CS:: " + s);
        }
        else
        {
            Debug.LogWarning("CS:: " + s);
        }
    }


    public void ResetLastMoreGames()
    {
        last_more_games_bonus = JsonDictionary.UnixTimeZero;
        // This stages the value in PlayerPrefs. It reaches disk on the next PlayerPrefs.Save, for
        // example through Save.
        SaveLastMoreGamesToLocal();
    }

}
