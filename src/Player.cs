/*
 * Keeps the player's profile (credits, experience, level, purchase totals, stats, promo data, VIP
 * points) in memory and mirrors it to PlayerPrefs. Initialize runs Load, which restores the fields
 * from PlayerPrefs when the "player_client_created" flag is at least 1 or else builds a default
 * new player, then creates PlayerProperties and writes everything back through SaveState. Server
 * payloads arrive through UpdateData, which copies a few plain fields, hands the diff to
 * PlayerProperties, and replaces local progress only when the server is ahead on level, or on
 * experience at equal level, or when forceUpdateFromServer is set. Encode and GetDeviceProperties
 * build the dictionaries going the other way, and credit changes are clamped at zero and raise a
 * one-shot out-of-credits flag read through JustOOC.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using MiniJSON;

public class Player : ScriptableObject
{
	/// <summary>
	/// PlayerPrefs key marking that the one-time VIP conversion has run; while it is absent,
	/// LoadFromLocal computes VIP points from total purchases instead of reading the saved value.
	/// </summary>
	private const string converted_vip_level = "p_cvipl";

	public string id;
	public string uuid;
	public string support;
	/// <summary>
	/// Changed through SetCredits or AddCredits, which clamp it; TrustServerData, CreateNewPlayer
	/// and LoadFromLocal assign it directly without the clamp.
	/// </summary>
	private decimal _credits;
	
	[SerializeField]
	private decimal _experience;
	public DateTime created_at;

	public string playerBucket;

	public int clientCreated;
	public int level;
	public int no_ads;
	
	[SerializeField]
	private int lifetimePlays;
	public int bonuses_collected;

	public DateTime last_daily_credits = DateTime.MinValue;
	public string linkCode;
	
	private String email;
	
	private Dictionary<string, string> network_promo;
	private int adsCount;

	//Purchases
	public DateTime last_purchase = DateTime.UtcNow.AddSeconds(-172800);
	public string max_item_purchased = " ";
	public float total_purchased;
	private int num_purchase;
	private float lastPurchasePrice;

	public Dictionary<string, decimal> playerStats = new Dictionary<string, decimal> ();
	
	/// <summary>
	/// Same key that Save writes from clientCreated, so once a new player has been saved with
	/// clientCreated = 1, the next Load takes the local path.
	/// </summary>
	private string key_created = "player_client_created";
	public bool isNew = true;
	/// <summary>
	/// Set whenever credits drop below the minimum bet; cleared only by reading JustOOC.
	/// </summary>
	private bool justOOC;

	private bool receivedHDAward;
	private int vipPoints;
	
	/// <summary>
	/// Created in Load, so it is null until Initialize has run; SaveState, UpdateData,
	/// TrustServerData and Encode all dereference it.
	/// </summary>
	[SerializeField]
	private PlayerProperties properties;
	
	/// <summary>
	/// Server values are accepted only when positive, and SetGift raises it to 2.
	/// </summary>
	public int levelGift;
	
	public Player ()
	{
	}
	
	void OnEnable ()
	{
	}
	
	/// <summary>
	/// Must run before any other member that touches properties, since Load is what creates that
	/// object.
	/// </summary>
	public void Initialize ()
	{
		Load ();
	}
	
	/// <summary>
	/// Saves the state.
	/// </summary>
	public void SaveState ()
	{
		// Player fields are written first; a failure inside properties.Save is only logged, so the
		// final PlayerPrefs.Save flush still runs.
		Save ();
		try
		{
			properties.Save();//save properties
		}catch (Exception e) {
			Debug.LogError ("Player :: WARNING exception while saving player properties : " + e.ToString () + ", " + e.StackTrace);
		}
		PlayerPrefs.Save ();
	}
	
	public void UpdateData (IDictionary diff)
	{
		// The id is taken from the server only while it still holds the single-space placeholder
		// set by CreateNewPlayer; after that, later diffs never overwrite it.
		if (diff.Contains ("id") && id == " ") {
			id = diff["id"].ToString ();
		}
		
		if (diff.Contains ("support")) {
			support = diff["support"].ToString ();
		}

		if (diff.Contains ("link_code")) {
			linkCode = diff["link_code"].ToString ();
		}

		// Filled only while still MinValue (a new player, or a stored value that failed to parse);
		// without a server value it becomes 86400 seconds, one day, before now.
		if (last_daily_credits == DateTime.MinValue) {
			if (diff.Contains("last_daily_credits")) {
				last_daily_credits = DateTime.Parse(diff["last_daily_credits"].ToString());
			} else {
				last_daily_credits = DateTime.UtcNow.AddSeconds(-86400);
			}

		}
		
		// PlayerProperties sees the whole diff before the progress comparison decides whether the
		// rest is trusted.
		properties.UpdateData (diff);

		ProcessRemainingAttributes (diff);
		
		// Runs even when ProcessRemainingAttributes returns early; when TrustServerData ran, the
		// state has already been saved once through SaveState.
		Save ();
	}

	public void SetCredits (decimal amount)
	{
		// A negative amount such as -50 is stored as 0; any result below Economy.getBet(0) also
		// sets the out-of-credits flag.
		this._credits = boundValue (amount);
		if (this._credits < GetMinimumBet ()) {
			this.justOOC = true;
		}
	}

	/// <summary>
	/// Same as the decimal overload: the sum is clamped at zero and the flag is only ever set here,
	/// never cleared.
	/// </summary>
	public void AddCredits (int amount)
	{
		decimal newAmount = this._credits + ((decimal)amount);
		this._credits = boundValue (newAmount);
		if (this._credits < GetMinimumBet ()) {
			this.justOOC = true;
		} 
	}

	public void AddCredits (decimal amount)
	{
		decimal newAmount = this._credits + amount;
		this._credits = boundValue (newAmount);
		if (this._credits < GetMinimumBet ()) {
			this.justOOC = true;
		} 
	}
	
	/// <summary>
	/// Clamps at zero only; there is no upper bound, so -3 becomes 0 and 3 stays 3.
	/// </summary>
	public decimal boundValue (decimal value)
	{
		if (value < 0) 
		{
			return 0;
		}
		return value;
	}
	
	public decimal GetMinimumBet ()
	{
		return Economy.getBet (0);
	}
	
	/// <summary>
	/// Experience and total purchase go out as strings, credits as a decimal; country is added only
	/// when non-empty and free_item only when the PlayerPrefs flag exists, then PlayerProperties
	/// appends its own entries through the ref parameter.
	/// </summary>
	public Dictionary<string, object> Encode ()
	{
		Dictionary<string, object> result = new Dictionary<string, object> ();
		
		result.Add ("level", level);
		result.Add ("experience_bind", experience.ToString ());
		result.Add ("credits", credits);
		result.Add ("no_ads", no_ads);
		
		result.Add ("total_purchase", TotalPurchase.ToString ());
		result.Add ("level_gift", levelGift);
		result.Add ("lifetime_plays", lifetimePlays);
		
		result.Add ("google_ad_id", DeviceIdPlugin.GetGoogleAdId ());
		result.Add ("client_version", DeviceIdPlugin.GetClientVersion ());
		
		if (DeviceIdPlugin.GetCountry() != string.Empty) {
			result.Add ("country", DeviceIdPlugin.GetCountry());
		}

		// Goes through the Email getter, so a non-empty device email is sent in place of the
		// stored one.
		result.Add ("email", Email);
		result.Add ("last_daily_credits", last_daily_credits);
		
		result.Add ("vip_points", vipPoints);

		if (PlayerPrefs.HasKey ("player_got_free_item")) {
			result.Add ("free_item", 1);
		}
		
		properties.Encode (ref result);
		
		return result;
	}

	/// <summary>
	/// The notification token is left out entirely when it is null or empty.
	/// </summary>
	public object GetDeviceProperties ()
	{
		Dictionary<string, object> result = new Dictionary<string, object> ();
		result.Add ("mac", DeviceProperties.MacAddress);
		result.Add ("model", DeviceProperties.DeviceModel);
		result.Add ("os", DeviceProperties.OSVersion);
		result.Add ("language", DeviceProperties.LanguageCode);
		result.Add ("platform", DeviceProperties.Platform);
		
		result.Add ("idfa", DeviceProperties.Idfa);

		string notifToken = DeviceProperties.notificationToken;
		if(!string.IsNullOrEmpty(notifToken))
		{
			result.Add ("notification_token", notifToken);
		}
		
		return result;
	}
	
	#region LOAD

	private string createNewUserId ()
	{
		return DeviceIdPlugin.GetDeviceId ();
	}
	
	private string ParseUUID ()
	{
		string uuid = PlayerPrefs.GetString ("player_uuid");
		return uuid;
	}
	
	/// <summary>
	/// Reads the string form first; if that fails, for example because a missing key yields an
	/// empty string, it falls back to reading the same key as an int with default 0.
	/// </summary>
	private decimal ParseCredits ()
	{
		decimal amount = 0;
		try
		{
			amount = decimal.Parse (PlayerPrefs.GetString ("player_credits"));
		}
		catch (Exception) 
		{
			amount = decimal.Parse(PlayerPrefs.GetInt ("player_credits", 0).ToString());
		}
		return amount;
	}
	
	private decimal ParseExperience ()
	{
		decimal exp = 0;
		try
		{
			exp = decimal.Parse (PlayerPrefs.GetString ("player_experience"));
		}
		catch (Exception) 
		{
			exp = decimal.Parse(PlayerPrefs.GetInt ("player_experience", 0).ToString());
		}
		return exp;
	}
	
	/// <summary>
	/// Replaces the whole dictionary, converting each JSON value through ToString and
	/// decimal.Parse.
	/// </summary>
	private void ParsePlayerStats (IDictionary definition)
	{
		playerStats = new Dictionary<string, decimal> ();
		foreach (KeyValuePair<string,object> keyValue in (definition as Dictionary<string,object>)) 
		{
			playerStats.Add (keyValue.Key, decimal.Parse (keyValue.Value.ToString ()));
		}
	}
	
	/// <summary>
	/// Replaces the whole dictionary with each value stored as its string form; the caller supplies
	/// "{}" as the default.
	/// </summary>
	private void ParseNetworkPromo (IDictionary objects)
	{
		network_promo = new Dictionary<string, string> ();
		foreach (KeyValuePair<string,object> keyValue in (objects as Dictionary<string,object>)) {
			network_promo.Add (keyValue.Key, keyValue.Value.ToString ());
		}
	}
	
	/// <summary>
	/// Zero or negative server values are ignored, so the server cannot reset the gift level.
	/// </summary>
	private void ProcessLevelUpGift (int serverValue)
	{
		if (serverValue > 0) //only trust positive values coming from server
		{
			levelGift = serverValue;
		}
	}
	
	/// <summary>
	/// Only a level gift of 0 or 1 is raised to 2 and persisted at once; higher values are left
	/// untouched.
	/// </summary>
	public void SetGift ()
	{
		if (levelGift <= 1) {
			levelGift = 2;
			SaveState ();
		}
	}
	
	/// <summary>
	/// The created-or-loaded flag is passed on to PlayerProperties, and the closing SaveState makes
	/// a new player persist with clientCreated = 1.
	/// </summary>
	private void Load ()
	{
		bool isPlayerCreated = false;
		if (PlayerPrefs.GetInt (key_created, 0) >= 1) {
			LoadFromLocal ();
		} 
		else 
		{
			CreateNewPlayer ();
			isPlayerCreated = true;
		}
		CreateCustomProperties (isPlayerCreated);
		SaveState ();
	}
	
	/// <summary>
	/// Without a level key nothing here happens; otherwise the server wins only when it is ahead,
	/// e.g. local level 5 vs server 6 trusts the server, 6 vs 5 keeps local, and at equal level the
	/// higher experience wins, with a missing server value counting as 0.
	/// </summary>
	private void ProcessRemainingAttributes (IDictionary diff)
	{
		if (!diff.Contains ("level")) 
		{
			return;
		}

		// One-shot override: it bypasses the comparison and is cleared here, but only when the
		// diff carries a level.
		if (forceUpdateFromServer)
		{
			forceUpdateFromServer = false;
			TrustServerData(diff);
			return;
		}

		int levelServer = int.Parse (diff ["level"].ToString ());
		if (level > levelServer) {
			return;
		} else if (level < levelServer) {
			this.TrustServerData (diff);
			return;
		} else {
			decimal expServer = new decimal(0);
			if (diff.Contains("experience_bind")) {
				expServer = decimal.Parse (diff ["experience_bind"].ToString ());
			}
			
			if(experience > expServer) {
				return;
			} else if (experience < expServer) {
				this.TrustServerData (diff);
				return;
			}
		}
	}

	private void TrustServerData(IDictionary diff)
	{
		// IDictionary's indexer yields null for a missing key, so each such field keeps its
		// current value; Economy is told the new level at once.
		this.level = (diff["level"] != null) ? int.Parse( diff["level"].ToString() ) : level;
		Economy.setLevel(level);
		// Assigned directly, so neither boundValue nor the out-of-credits check applies to server
		// credits.
		this._credits = (diff["credits"] != null) ? decimal.Parse(diff["credits"].ToString(), System.Globalization.NumberStyles.Any) : _credits;
		
		decimal exp = new decimal(0);
		// The decimal experience_bind value is preferred; the integer experience key is the
		// fallback, and with neither the current experience is kept.
		if (diff.Contains("experience_bind")) {
			exp = decimal.Parse(diff ["experience_bind"].ToString (), System.Globalization.NumberStyles.Any);
		} else {
			exp = diff.Contains("experience") ? int.Parse (diff ["experience"].ToString ()) : this.experience;			
		}
		
		this.experience = exp;

		// Total purchase only ever grows; a lower server figure is ignored.
		if (diff["total_purchase"] != null)
		{
			float total = float.Parse(diff["total_purchase"].ToString());
			if (total > TotalPurchase)
			{
				TotalPurchase = total;
			}
		}

		// A missing value counts as 0, which can never replace the stored count.
		int solved_lifetimePlays = diff.Contains("lifetime_plays") ? int.Parse (diff ["lifetime_plays"].ToString ()) : 0;
		if (solved_lifetimePlays > this.lifetimePlays) {
			this.lifetimePlays = solved_lifetimePlays; // never decrease the lifetime plays value.
		}
		
		if (diff.Contains("free_item")) {
			PlayerPrefs.SetInt("player_got_free_item", 1);
		}

		// Server values of 1 or lower are ignored, so this can only move to a value above 1.
		if (diff.Contains("no_ads"))
		{
			int noAds = int.Parse(diff["no_ads"].ToString());
			if(noAds > 1)
			{
				no_ads = noAds;
			}
		}

		if(diff["level_gift"] != null)
		{
			ProcessLevelUpGift( int.Parse(diff["level_gift"].ToString()) );
		}

		// Unlike purchases and plays, VIP points are overwritten even when the server value is
		// lower.
		if (diff.Contains("vip_points"))
		{
			vipPoints = int.Parse(diff["vip_points"].ToString());
		}

		// Properties get their own update pass before the whole state is saved.
		properties.Update (diff);
		SaveState();
	}
	
	/// <summary>
	/// The id gets a single-space placeholder that UpdateData later replaces, and
	/// last_daily_credits starts at MinValue so the first UpdateData fills it.
	/// </summary>
	private void CreateNewPlayer ()
	{
		this.id = " ";
		Economy.setLevel(1);
		this.uuid = createNewUserId ();
		this.support = "00-00-00";
		this._credits = System.Convert.ToInt64 (Economy.initialCredits);
		this.experience = 0;
		this.created_at = DateTime.UtcNow;
		// Random.Range with int bounds yields 1 to 10, so values 1 to 5 give "A" and 6 to 10 give
		// "B", an even split.
		this.playerBucket = UnityEngine.Random.Range(1, 11) < 6 ? "A" : "B";
		this.last_daily_credits = DateTime.MinValue;
		this.clientCreated = 1;
		this.level = 1;
		this.no_ads = 1;
		this.lifetimePlays = 0;
		this.bonuses_collected = 0;
		this.linkCode = "000000";
		this.email = string.Empty;
		// 172800 seconds puts the last purchase two days before creation.
		this.last_purchase = DateTime.UtcNow.AddSeconds (-172800);
		this.max_item_purchased = " ";
		this.total_purchased = 0;
		this.num_purchase = 0;
		this.lastPurchasePrice = 0;
		
		this.playerStats = new Dictionary<string, decimal> ();
		levelGift = 0;
		vipPoints = 0;
		
		// Player is new
		isNew = true;
		network_promo = new Dictionary<string, string> ();
		adsCount = 0;
	}
	
	private void CreateCustomProperties(bool isPlayerNew)
	{ 
		properties = new PlayerProperties(isPlayerNew);
	}

	private void LoadFromLocal ()
	{
		this.id = PlayerPrefs.GetString ("player_id");
		this.uuid = ParseUUID ();
		this.support = PlayerPrefs.GetString ("player_support", "00-00-00");
		this._credits = ParseCredits ();
		this.experience = ParseExperience ();
		// On a failed parse, TryParse leaves these dates at DateTime.MinValue.
		DateTime.TryParse (PlayerPrefs.GetString ("player_created_at"), out this.created_at);
		// The random bucket is drawn only when no bucket was ever stored.
		this.playerBucket = PlayerPrefs.GetString ("player_bucket", UnityEngine.Random.Range(1, 11) < 6 ? "A" : "B");
		DateTime.TryParse (PlayerPrefs.GetString ("player_last_daily_credits"), out this.last_daily_credits);
		this.clientCreated = PlayerPrefs.GetInt ("player_client_created");
		this.level = PlayerPrefs.GetInt ("player_level");
		this.no_ads = PlayerPrefs.GetInt ("player_no_ads", 1);
		this.lifetimePlays = PlayerPrefs.GetInt ("player_lifetime_plays", 0);
		this.bonuses_collected = PlayerPrefs.GetInt ("player_bonuses_collected", 0);
		this.linkCode = PlayerPrefs.GetString ("player_link_code", "000000");
		this.email = PlayerPrefs.GetString ("player_email", string.Empty);
		this.last_purchase = DateTime.Parse (PlayerPrefs.GetString ("player_last_purchase"));
		this.max_item_purchased = PlayerPrefs.GetString ("player_max_item_purchased");
		this.total_purchased = PlayerPrefs.GetFloat ("player_total_purchased", 0f);
		this.num_purchase = PlayerPrefs.GetInt ("player_num_purchase", 0);
		this.lastPurchasePrice = PlayerPrefs.GetFloat ("player_last_purchase_price", 0f);
		this.ParsePlayerStats (Json.Deserialize (PlayerPrefs.GetString ("player_stats")) as IDictionary);
		this.ParseNetworkPromo (Json.Deserialize (PlayerPrefs.GetString ("player_network_promo", "{}")) as IDictionary);
		levelGift = PlayerPrefs.GetInt ("player_levelGift");

		// total_purchased is loaded above this point, so ConvertVIPLevel sees the stored purchase
		// total.
		if (PlayerPrefs.HasKey (converted_vip_level)) {
			this.vipPoints = PlayerPrefs.GetInt ("player_vip_points", 0);
		} else {
			ConvertVIPLevel ();
		}

		this.adsCount = PlayerPrefs.GetInt ("player_ads_count", 0);

		// Runs last so the economy matches the level just loaded.
		Economy.setLevel(level);
	}
	
	/// <summary>
	/// Stats and network promo are stored as JSON strings; ends with a flush and
	/// CurrencyMode.storeData, and SaveState flushes again after the properties.
	/// </summary>
	private void Save ()
	{
		PlayerPrefs.SetString ("player_id", this.id);
		PlayerPrefs.SetString ("player_uuid", this.uuid);
		PlayerPrefs.SetString ("player_support", this.support);
		PlayerPrefs.SetString ("player_credits", this.credits.ToString ());
		PlayerPrefs.SetString ("player_experience", this.experience.ToString ());
		PlayerPrefs.SetString ("player_created_at", this.created_at.ToString ());
		PlayerPrefs.SetString ("player_bucket", this.playerBucket);
		PlayerPrefs.SetString ("player_last_daily_credits", this.last_daily_credits.ToString ());
		PlayerPrefs.SetString ("player_link_code", this.linkCode);
		PlayerPrefs.SetString ("player_email", this.email);
		
		PlayerPrefs.SetInt ("player_client_created", this.clientCreated);
		PlayerPrefs.SetInt ("player_level", this.level);
		PlayerPrefs.SetInt ("player_no_ads", this.no_ads);
		PlayerPrefs.SetInt ("player_lifetime_plays", this.lifetimePlays);
		PlayerPrefs.SetInt ("player_bonuses_collected", this.bonuses_collected);
		PlayerPrefs.SetInt ("player_ads_count", this.adsCount);

		PlayerPrefs.SetString ("player_last_purchase", this.last_purchase.ToString ());
		PlayerPrefs.SetString ("player_max_item_purchased", this.max_item_purchased);
		PlayerPrefs.SetFloat ("player_total_purchased", this.total_purchased);
		PlayerPrefs.SetInt ("player_num_purchase", this.num_purchase);
		PlayerPrefs.SetFloat ("player_last_purchase_price", this.lastPurchasePrice);
		PlayerPrefs.SetString ("player_stats", Json.Serialize (playerStats));
		PlayerPrefs.SetInt ("player_levelGift", this.levelGift);
		PlayerPrefs.SetString ("player_network_promo", Json.Serialize (network_promo));
		
		
		PlayerPrefs.SetInt ("player_vip_points", this.vipPoints);

		PlayerPrefs.Save ();
		CurrencyMode.storeData ();
	}
	
	#endregion
	/// <summary>
	/// Read-only here; writes go through SetCredits or AddCredits.
	/// </summary>
	public decimal credits {
		get {
			return this._credits;
		}
	}

	public decimal experience {
		get {
			return this._experience;
		}
		set {
			this._experience = value;
		}
	}
	
	public int LifetimePlays {
		get {
			return lifetimePlays;
		}
		set {
			lifetimePlays = value;
		}
	}
	
	public string MaxItemPurchased {
		get {
			return max_item_purchased;
		}
		set {
			max_item_purchased = value;
		}
	}	
	
	public float TotalPurchase {
		get {
			return total_purchased;
		}
		set {
			total_purchased = value;
		}
	}
	
	public int NumPurchase {
		get {
			return num_purchase;
		}
		set {
			num_purchase = value;
		}
	}
	
	public float LastPurchasePrice {
		get {
			return lastPurchasePrice;
		}
		set {
			lastPurchasePrice = value;
		}
	}

	public Dictionary<string, decimal> PLAYER_STATS {
		get {
			return playerStats;
		}
		set {
			playerStats = value;
		}
	}
	
	public Dictionary<string, string> networkPromo
	{
		get {
			return network_promo;
		}
	}
	
	/// <summary>
	/// Read-and-clear: the first read after credits drop returns true, later reads return false
	/// until another drop.
	/// </summary>
	public bool JustOOC {
		get {
			var temp = justOOC;
			justOOC = false;
			return temp;
		}
	}

	public int AdsCount {
		get {
			return adsCount;
		}
		set {
			adsCount = value;
		}
	}

	public bool ReceivedHDGift()
	{
		if(receivedHDAward)
		{
			receivedHDAward = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A non-empty device email takes precedence; the setter only changes the stored fallback,
	/// which is what Save persists.
	/// </summary>
	public string Email {
		get {
			string deviceEmail = DeviceIdPlugin.GetEmail();
			if(deviceEmail != null && deviceEmail != string.Empty)
			{
				return deviceEmail;
			}
			return email;
		}
		set {
			email = value;
		}
	}

	public bool forceUpdateFromServer
	{
		get;
		set;
	}
	
	#region Convert from old-vip model
	
	/// <summary>
	/// Runs once, because the marker key written below makes later loads read player_vip_points;
	/// the computed points reach PlayerPrefs on the next Save.
	/// </summary>
	private void ConvertVIPLevel()
	{
		/**
		 * As formula to calculate points from price is non-linear
		 * we can not convert exactly, but player will be close to 
		 * same vip level after conversion. This will only happen once
		 */

		vipPoints = VipHandler.CalculateVIPPointsFromPrice (TotalPurchase);
		
		PlayerPrefs.SetInt (converted_vip_level, 1); //will not make anymore conversions
		

		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Logging only, no state changes: the old level picks that entry's req_points, clamped to the
	/// last entry, so with 5 entries an old level of 7 uses entry 4.
	/// </summary>
	public void PrintVIPLevelConversion (float totalPurchased)
	{
		int oldLevel = VipHandler.GetVIPLevelOld (totalPurchased);
		
		int pointsInOldLevels = VipEconomy.GetVipConfiguration ().Count;
		
		int newPoints = (oldLevel < pointsInOldLevels) ? VipEconomy.GetVipConfiguration () [oldLevel] ["req_points"] : VipEconomy.GetVipConfiguration () [pointsInOldLevels - 1] ["req_points"];
		Debug.LogError ("FAKE User total purchase = " + totalPurchased.ToString ("$0.00")
		                + " Converted old vip level " + oldLevel + " to "
		                + newPoints + " vip points ~~ new vip level " + VipHandler.Instance.GetVIPLevel (newPoints));
	}
	
	#endregion
	
	public int VipPonts{
		get
		{
			return vipPoints;
		}
		set
		{
			vipPoints = value;
		}
	}
	
	/// <summary>
	/// Replacing this object changes what SaveState, UpdateData and Encode work with.
	/// </summary>
	public PlayerProperties Properties {
		get {
			return properties;
		}
		set {
			properties = value;
		}
	}
}
