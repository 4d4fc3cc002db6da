/*
 * Connects the game to Facebook through static state shared by all methods. init stores the
 * receiver object name, gets the native Android plugin instance and starts FB.Init. Its callback
 * either marks login as the pending task or checks permissions. A successful permissions check
 * makes invite the pending task and starts two async Graph requests: one sets the player's name
 * and one stores at most 50 invitable friend ids. PerformTask acts on whichever task is pending,
 * and a delivered invite sends a daily-goal event. The rest opens native share and message dialogs
 * and swaps avatar sprites for downloaded profile pictures, which UpdateProfilePicTextures applies
 * on later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookPlugin {
  public const string TASK_NONE = "task_none";
  public const string TASK_LOGIN = "task_login";
  public const string TASK_INVITE = "task_invite";

  /// <summary>
  /// Starts as TASK_NONE, so PerformTask does nothing until initComplete, checkPerms or a login
  /// callback sets it.
  /// </summary>
  private static string _AvailableTask = TASK_NONE;

  /// <summary>
  /// Every read writes the current task to the log.
  /// </summary>
  public static string AvailableTask {
    get{
      Debug.Log("FbSDK - Available Task: " + _AvailableTask);
      return _AvailableTask;
    }
  }

  private static AndroidJavaObject plugin;
  /// <summary>
  /// Becomes true only after the plugin instance is non-null and FB.Init has been started, so a
  /// call where the instance came back null leaves it false and a later init tries again.
  /// </summary>
  private static bool initialized = false;

  private static string gameObjectName;

  /// <summary>
  /// Null until a getFriends response with at least one id arrives, and PerformTask checks for
  /// this.
  /// </summary>
  private static string[] friendsIdsArray;

  public static string userFbid = string.Empty;

	public static void init(string gameObjectName){
		if(initialized)
			return;

    FacebookPlugin.gameObjectName = gameObjectName;
    var aClass = new AndroidJavaClass("com.pririto.plugins.FacebookPlugin");
    plugin = aClass.CallStatic<AndroidJavaObject>("instance");

    // Leaving initialized false here makes every native-dialog method return early.
    if(plugin == null)
      return;

    Debug.Log("FbSDK - Initializing App ID " + App.Config.facebook_app_id);
		FB.Init (initComplete, App.Config.facebook_app_id);
    initialized = true;
	}

  private static void initComplete ()
  {
    Debug.Log("FbSDK - Initialization complete!");
    if (FB.IsLoggedIn)
    {
      Debug.Log("FbSDK - User already logged in, checking permissions...");
      // The id is kept before the permission check, so it is set even if that check fails.
      userFbid = FB.UserId;

      checkPerms();
    }
    else
    {
      Debug.Log("FbSDK - User NOT already logged in, setting task to LOGIN!");
      _AvailableTask = TASK_LOGIN;
    }

    // Tracked on every init completion, whether or not the user was already logged in.
    App.Tracker.track("FB" + Events.APP_LAUNCHED);
  }

  private static void checkPerms()
  {
    // Any error from this request sends the player back to the login task, and success moves on to
    // invites.
    FB.API ("/me/permissions", Facebook.HttpMethod.GET, delegate (FBResult response) {
      Debug.Log("FbSDK - Permissions response.Text: " + response.Text);

      if (String.IsNullOrEmpty(response.Error))
      {
        _AvailableTask = TASK_INVITE;
        getName();
        getFriends();
      }
      else
      {
        Debug.LogError("FbSDK - Permissions response.Error: " + response.Error);
        _AvailableTask = TASK_LOGIN;
      }
    });
  }

  private static void loginCompleteEditorOnly(string userName, string token)
  {
    if (FB.IsLoggedIn)
    {
      Debug.Log("FbSDK Logged in! (User ID: " + FB.UserId + "). Requesting permissions...");
      userFbid = FB.UserId;
			// The avatar id is switched to -2 only when a non-empty user id came back.
			if(!string.IsNullOrEmpty(userFbid))
			{
        App.Player.Properties.profile_avatar_id = -2;
			}

      FB.API ("/me/permissions", Facebook.HttpMethod.GET, delegate (FBResult response) {
        Debug.Log("FbSDK Permissions response.Text: " + response.Text);

        if (String.IsNullOrEmpty(response.Error))
        {
          // The event is built before the task is overwritten below, so it reports the task that
          // led to this login, normally TASK_LOGIN.
          Dictionary<string,object> eventProperties = new Dictionary<string, object>{
            {"FacebookAvailableTask", _AvailableTask}
          };
          DailyGoalsManager.sendEvent(GoalType.Action, 0, 0m, "goal_facebook_action", true, eventProperties);

          // Name and friend requests run in parallel, so the invite task can be used before
          // friendsIdsArray is filled.
          _AvailableTask = TASK_INVITE;
          getName();
          getFriends();
        }
        else
        {
          Debug.LogError("FbSDK Permissions response.Error: " + response.Error);
        }
      });
    }
  }

  private static void loginComplete (FBResult result)
  {
    if (FB.IsLoggedIn)
    {
      Debug.Log("FbSDK Logged in! (User ID: " + FB.UserId + "). Requesting permissions...");
      userFbid = FB.UserId;
			if(!string.IsNullOrEmpty(userFbid))
			{
        App.Player.Properties.profile_avatar_id = -2;
			}

      FB.API ("/me/permissions", Facebook.HttpMethod.GET, delegate (FBResult response) {
        Debug.Log("FbSDK Permissions response.Text: " + response.Text);

        if (String.IsNullOrEmpty(response.Error))
        {
          Dictionary<string, object> eventProperties = new Dictionary<string, object>{
            {"FacebookAvailableTask", _AvailableTask}
          };
          DailyGoalsManager.sendEvent(GoalType.Action, 0, 0m, "goal_facebook_action", true, eventProperties);
          
          _AvailableTask = TASK_INVITE;
          getName();
          getFriends();
        }
        else
        {
          Debug.LogError("FbSDK Permissions response.Error: " + response.Error);
        }
      });

    }
    else
    {
      // A cancelled or failed login leaves the task unchanged, so the next PerformTask tries to
      // log in again.
      Debug.Log("FbSDK NOT Logged in! (result.Text: " + result.Text + ") (result.Error: " + result.Error + ") (FB.UserId: " + FB.UserId + ")");
    }
  }

  public static void PerformTask()
  {
    if (_AvailableTask == TASK_NONE)
    {
      return;
    }
    else if (_AvailableTask == TASK_LOGIN)
    {
      Debug.Log("FbSDK - Fire FB.Login!");
      // Asks for email and friend-list permissions; loginComplete runs when the dialog closes.
      FB.Login ("email,user_friends", loginComplete);
    }
    else if (_AvailableTask == TASK_INVITE)
    {
      Debug.Log("FbSDK - Fire FB.AppRequest!");

      var appRequestMessage = App.Config.facebookViralText + " " + App.Config.facebookRecommenderUrl;

      // The explicit type annotation in the following line is used to remove an ambiguity in C#
      // that was introduced in later versions of Facebook SDK 4.13.0 
      Facebook.FacebookDelegate fbDelegate = appRequestComplete;

      // With no stored ids, the request goes out with a null recipient list.
      if (friendsIdsArray != null && friendsIdsArray.Length > 0)
      {
        FB.AppRequest (
          appRequestMessage,
          friendsIdsArray,
          null,
          null,
          null,
          String.Empty,
          String.Empty,
          fbDelegate
        );
      }
      else
      {
        FB.AppRequest (
          appRequestMessage,
          null,
          null,
          null,
          null,
          String.Empty,
          String.Empty,
          fbDelegate
        );
      }
    }
  }

  private static void appRequestComplete (FBResult result)
  {
    Debug.Log("FbSDK appRequestComplete result.Text: " + result.Text);
    if (String.IsNullOrEmpty(result.Error))
    {
      var dictionary = MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
      // Only a response with a non-empty "to" list counts as sent, so a dialog closed without
      // recipients gives no goal event.
      if (dictionary.ContainsKey("to"))
      {
        var recipientsList = dictionary["to"] as List<object>;
        if (recipientsList.Count > 0)
        {
          Debug.Log("FbSDK - Request sent successfully!");

          Dictionary<string, object> eventProperties = new Dictionary<string, object>{
            {"FacebookAvailableTask", _AvailableTask}
          };
          DailyGoalsManager.sendEvent(GoalType.Action, 0, 0m, "goal_facebook_action", true, eventProperties);
        }
      }
    }
    else
    {
      Debug.LogError("FbSDK appRequestComplete result.Error: " + result.Error);
    }
  }

  private static void getName()
  {
    FB.API ("/me?fields=first_name,last_name", Facebook.HttpMethod.GET, delegate (FBResult result) {
      string fbname = string.Empty;
      Debug.Log("FbSDK Get Name result.Text: " + result.Text);
      if (String.IsNullOrEmpty(result.Error))
      {
        var profile = MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
        // A name is built only when first_name is present and non-empty, e.g. "Ana" and "Lopez"
        // give "Ana L".
        if(profile.ContainsKey("first_name") && !string.IsNullOrEmpty(profile["first_name"].ToString()))
        {
          fbname = profile["first_name"].ToString();

          if(profile.ContainsKey("last_name") && !string.IsNullOrEmpty(profile["last_name"].ToString()))
          {
            fbname += " " + profile["last_name"].ToString().Substring(0, 1);
          }

          // The profile name is set only while the saved name is still the default "Player", so a
          // name the player chose is kept.
          if(!string.IsNullOrEmpty(fbname) && PlayerPrefs.GetString("player_profile_name", "Player") == "Player")
          {
            App.Player.Properties.profile_name = fbname;
          }
        }
      }
      else
      {
        Debug.LogError("FbSDK Get Name response.Error: " + result.Error);
      }
    });
  }

  private static void getFriends()
  {
    FB.API ("/me/invitable_friends", Facebook.HttpMethod.GET, delegate (FBResult result) {
      Debug.Log("FbSDK Get Friends result.Text: " + result.Text);
      if (String.IsNullOrEmpty(result.Error))
      {
        var dictionary = MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
        if (dictionary.ContainsKey("data"))
        {
          // Ids are first joined into a comma string and then split back, e.g. a, b, c gives
          // "a,b,c," which is trimmed to "a,b,c" and split into three entries.
          var recipientsList = dictionary["data"] as List<object>;
          var recipientsIdsCsv = string.Empty;
          foreach(var friend in recipientsList)
          {
            var friendDictionary = friend as Dictionary<string,object>;
            Debug.Log("FbSDK FRIEND ID: " + friendDictionary["id"]);
            recipientsIdsCsv += friendDictionary["id"] + ",";
          }
          
          // An empty data list builds no string, so any earlier friendsIdsArray is kept.
          if (recipientsIdsCsv.Length > 0)
          {
            recipientsIdsCsv = recipientsIdsCsv.Substring(0, recipientsIdsCsv.Length-1);
            var friendsIds = recipientsIdsCsv.Split(',');
            // Up to 50 ids are copied in their original order.
            if (friendsIds.Length <= 50)
            {
              friendsIdsArray = new string[friendsIds.Length];
              Array.Copy(friendsIds, friendsIdsArray, friendsIds.Length);
            }
            else
            {
              friendsIdsArray = new string[50];

              // Every index is added with weight 1, and the 50 slots are filled from
              // ran.roll(false).
              var ran = new RandomSet();
              for (int i = 0; i < friendsIds.Length; i++)
              {
                ran.add(i, 1);
              }

              for (int j = 0; j < friendsIdsArray.Length; j++)
              {
                friendsIdsArray[j] = friendsIds[ran.roll(false)];
              }
            }
          }
        }
      }
      else
      {
        Debug.LogError("FbSDK Get Friends response.Error: " + result.Error);
      }
    });
  }

  public static void requestAppUserId()
	{
		if(!initialized)
		{
			Debug.Log("FacebookPlugin not initialized!");
      return;
    }

    // Only Android reaches the native plugin, and other platforms return without doing anything.
    if(Application.platform == RuntimePlatform.IPhonePlayer)
    {
      return;
    }
    else if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("FacebookPlugin requestAppUserId dude! with gameObjectName " + gameObjectName);
			plugin.Call("requestAppUserId", gameObjectName);
		}
    else
    {
      return;
    }
	}

	public static bool CanShareDialog()
  {
    if(!initialized)
		{
			Debug.Log("FacebookPlugin not initialized!");
      return false;
    }
		// Also needs ShareViralPopup.imageSuccess to be true, so a native check alone is not
		// enough.
		return plugin.Call<bool>("canShareDialog") && ShareViralPopup.imageSuccess;
	}

  public static void ShareDialog()
  {
    if(!initialized)
		{
			Debug.Log("FacebookPlugin not initialized!");
      return;
    }
    
    //variable to invalidate application cache
    var var_str = "&v="+DateTime.UtcNow.Ticks;

    // The tick count is added as a v value, so each call builds a different image URL.
    string viralImageURL = App.Config.GetServerURL() + App.Config.facebookViralImage + var_str;
    
    // The game object name is passed so the native side can send its reply to that Unity object.
    var res = plugin.Call<bool>("shareDialog", gameObjectName, App.Config.facebookRecommenderUrl, viralImageURL);
  }

  public static bool CanMessageDialog()
  {
    if(!initialized)
		{
			Debug.Log("FacebookPlugin not initialized!");
      return false;
    }
		return plugin.Call<bool>("canMessageDialog");
	}

  public static void MessageDialog()
  {
    if(!initialized)
		{
			Debug.Log("FacebookPlugin not initialized!");
      return;
    }

    //variable to invalidate application cache
    var var_str = "&v="+DateTime.UtcNow.Ticks;
    
    string viralImageURL = App.Config.GetServerURL() + App.Config.facebookViralImage + var_str;

    // Works like ShareDialog but opens the message dialog, and it gets no image check.
    var res = plugin.Call<bool>("messageDialog", gameObjectName, App.Config.facebookRecommenderUrl, viralImageURL);
  }

  /// <summary>
  /// Maps each Facebook id to every on-screen texture waiting for that id's picture.
  /// </summary>
  private static Dictionary<string, List<UITexture>> avatarTexturesByFbid = new Dictionary<string, List<UITexture>>();
  /// <summary>
  /// Holds one pending download per Facebook id until UpdateProfilePicTextures applies and removes
  /// it.
  /// </summary>
  private static Dictionary<string, pririto.net.ImageRequest> imageRequestsByFbid = new Dictionary<string, pririto.net.ImageRequest>();

  public static void ReplaceAvatarWithProfilePic(UISprite avatarSprite, string fbid)
  {
    if (avatarSprite == null)
    {
      return;
    }

    // The sprite is hidden, not removed, so RevertProfilePicToAvatar can show it again.
    avatarSprite.enabled = false;

    UITexture tex = null;
    // Each parent has at most one "fbprofilepic" child, so an existing one is reused instead of
    // being created again.
    if (avatarSprite.gameObject.transform.parent.Find("fbprofilepic") == null)
    {
      GameObject prof = new GameObject();
      prof.name = "fbprofilepic";
      tex = prof.AddComponent<UITexture>();
      tex.shader = Shader.Find("Unlit/Transparent Colored");
      prof.transform.parent = avatarSprite.gameObject.transform.parent;
      // The new texture copies the sprite's local scale and position, so it takes the avatar's
      // place.
      prof.transform.localScale = new Vector3(avatarSprite.gameObject.transform.localScale.x, avatarSprite.gameObject.transform.localScale.y, avatarSprite.gameObject.transform.localScale.z);
      prof.transform.localPosition = new Vector3(avatarSprite.gameObject.transform.localPosition.x, avatarSprite.gameObject.transform.localPosition.y, avatarSprite.gameObject.transform.localPosition.z);
    }

    if (tex == null)
    {
      tex = avatarSprite.gameObject.transform.parent.Find("fbprofilepic").gameObject.GetComponent<UITexture>();
    }

    if (!avatarTexturesByFbid.ContainsKey(fbid))
    {
      avatarTexturesByFbid.Add(fbid, new List<UITexture>());
    }
    List<UITexture> texList = avatarTexturesByFbid[fbid];
    // The Contains check stops a repeated call for the same avatar from adding the same texture
    // twice.
    if (!texList.Contains(tex))
    {
      texList.Add(tex);
    }

    string url = "https://graph.facebook.com/" + fbid + "/picture?width=256&height=256";
    string filename = "fbavatar_" + fbid;
    // The "fbavatar_" prefix is 9 characters long, and onImageRequestPP strips it by position.
    pririto.net.ImageRequest imageRequest = new pririto.net.ImageRequest(url, filename, onImageRequestPP, true, false, true);

    // If a download for this id is already stored, the new request object is not stored.
    if (!imageRequestsByFbid.ContainsKey(fbid))
    {
      imageRequestsByFbid.Add(fbid, imageRequest);
    }
  }

  private static void onImageRequestPP(string filename, Texture2D image)
  {
    // For example "fbavatar_12345" becomes "12345", the key used for the texture lookup.
    string fbidx = filename.Substring(9);
    List<UITexture> texList;
    if (!avatarTexturesByFbid.TryGetValue(fbidx, out texList))
    {
      return;
    }
    int count = texList.Count;
    // Walking backwards lets destroyed textures be removed without skipping the entries that
    // follow.
    for (int i = count-1; i >= 0; i--)
    {
      if (texList[i] == null)
      {
        texList.Remove(texList[i]);
        continue;
      }
      texList[i].mainTexture = image;
    }
  }

  public static void UpdateProfilePicTextures()
  {
    List<string> removeImageFbids = new List<string>();
    foreach (KeyValuePair<string, pririto.net.ImageRequest> kvp in imageRequestsByFbid)
    {
      string fbidx = kvp.Key;
      pririto.net.ImageRequest imageRequest = kvp.Value;
      // A download is applied only when it has completed and textures are still registered for its
      // id.
      if (imageRequest.completed && avatarTexturesByFbid.ContainsKey(fbidx))
      {
        Debug.LogError("Finished Loading FB Profile Pic for FBID: " + fbidx);
        List<UITexture> texList = avatarTexturesByFbid[fbidx];
        foreach (UITexture tex in texList)
        {
          tex.mainTexture = imageRequest.imageTexture;
        }
        // Removal waits until after the loop, because changing a Dictionary while iterating over
        // it throws.
        removeImageFbids.Add(fbidx);
      }
    }

    foreach (string fbidx in removeImageFbids)
    {
      // Once a download is applied, its request and its texture list are dropped, so later avatars
      // for that id start a new download.
      imageRequestsByFbid[fbidx].Cleanup();
      imageRequestsByFbid.Remove(fbidx);
      avatarTexturesByFbid.Remove(fbidx);
    }
  }

  public static void RevertProfilePicToAvatar(UISprite avatarSprite)
  {
    if (avatarSprite == null)
    {
      return;
    }

    avatarSprite.enabled = true;

    // Without a profile-picture child, reverting only shows the sprite again.
    Transform fbImageTransform = avatarSprite.gameObject.transform.parent.Find("fbprofilepic");
    if (fbImageTransform != null)
    {
      UITexture fbText = fbImageTransform.gameObject.GetComponent<UITexture>();
      if (fbText != null)
      {
        //clear out avatarTexturesByFbid
        foreach (List<UITexture> texList in FacebookPlugin.avatarTexturesByFbid.Values)
        {
          if (texList.Contains(fbText))
          {
            texList.Remove(fbText);
          }
        }
      }

      GameObject.Destroy(avatarSprite.gameObject.transform.parent.Find("fbprofilepic").gameObject);
    }
  }
}
