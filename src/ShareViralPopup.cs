/*
 * Viral share popup. The static Init gets the window from ConnectionlessPopupManager and starts an
 * image request, and Start shows the resulting texture. DoShare either opens the Facebook share
 * dialog or, for Pinterest, saves the layout, forces portrait and pins the configured image and
 * text. The Pinterest callback, or the app resuming afterwards, closes the popup and restores
 * rotation.
 */
using UnityEngine;
using NGUI = NGUITools;
using System.IO;
using pririto.net;

/// <summary>
/// Viral sharing popup. Depending on Mode it opens the Facebook share dialog or pins to Pinterest.
/// </summary>
public class ShareViralPopup : MonoBehaviour
{
 
    /// <summary>
    /// Static so the downloaded image outlives any one window; Start copies it into the UI texture.
    /// </summary>
    private static Texture2D _downloadTexture;
    public static bool imageSuccess = false;
    /// <summary>
    /// Selects the share target; ViralPopupPopper sets it before enabling this window, and only
    /// facebook and pinterest are handled.
    /// </summary>
    public static string Mode = "pinterest";


    public UITexture texture;

    public GameObject PinterestButton;
    public GameObject FacebookButton;
    [SerializeField] private GameObject PinterestExplanation;
    [SerializeField] private GameObject FacebookExplanation;

    private UISavedLayoutType savedLayout;
    /// <summary>
    /// Set when the Pinterest plugin reports completion, so that the next resume closes the popup.
    /// </summary>
    private bool hasLaunched = false;


    private void Start()
    {
        texture.mainTexture = _downloadTexture;
    }

    void OnEnable()
    {
        // Deactivates the window as soon as it becomes active.
        NGUI.SetActive(this.gameObject, false);
    }

    #region Init
    public static void Init()
    {
        var window = ConnectionlessPopupManager.GetWindow<ShareViralPopup>();
        window.init();
    }

    public void init()
    {
        // The Ticks query value makes each request URL different, so a cached copy is not reused.
        string url = App.Config.GetServerURL() + App.Config.twitterViralImage  + "&v=" + System.DateTime.UtcNow.Ticks.ToString();
        string path = "lol.png";
        ImageRequest request = new ImageRequest(url, path, onImageLoaded, false, false, true);
        // A file already downloaded earlier is handed to BlackjackGoalSet before this request
        // completes.
        if (System.IO.File.Exists(request.PathToDownloadedImage))
        {
            BlackjackGoalSet.TwitterPathToImage = request.PathToDownloadedImage;
        }
        // If the image is not yet local, onImageLoaded runs later as the request's callback;
        // otherwise it is called here with the request's texture.
        if (!ImageRequest.ImageInLocal(path))
        {
            return;
        }
        onImageLoaded(path, request.imageTexture);
    }

    public void onImageLoaded(string filename, Texture2D t) {
        // A null texture leaves the previous image and imageSuccess unchanged.
        if (t != null) {
            _downloadTexture = t;
            ShareViralPopup.imageSuccess = true;
        }
    }
    #endregion

    #region Sharing
    
    private void DoShare() {
        // facebook
        if (ShareViralPopup.Mode == "facebook") {
            FacebookPlugin.ShareDialog();
            // The Facebook path hides the popup at once; the Pinterest path stays open until the
            // callback or the resume.
            NGUI.SetActive(this.gameObject, false);
            return;
        }
        
        // pinterest
        if (ShareViralPopup.Mode == "pinterest") {
            // Saved so closePopup can restore landscape after the forced portrait.
            savedLayout = UISavedLayoutsManager.currentLayoutType;
            string image = App.Config.GetServerURL() + App.Config.pinterestViralImage + "&v=" + System.DateTime.UtcNow.Ticks.ToString();
            string message = App.Config.pinterestViralText + " " + App.Config.recommenderUrl;
            Screen.orientation = ScreenOrientation.Portrait;
            PinterestPlugin.PinIt(
                App.Config.recommenderUrl, // url to share, but is ignored by pinterestIOS plugin
                image, 
                message);
            return;
        }
    }
    
    private void NativeCallback(string message) 
	{ 
		// Any message other than complete closes the popup at once.
		if(message == "complete") 
		{   
		    hasLaunched = true;
			Debug.LogError("NativeCallback for PinterestPlugin returned success!");
		} else
		{
		    Debug.LogError("NativeCallback for PinterestPlugin returned message: " + message);
		    closePopup();
		}   
	} 
	
    void OnApplicationPause(bool pauseState)
    {
        Debug.Log("PinterestPopup::OnApplicationPause(" + pauseState + ") hasLaunced = " + hasLaunched);
        // Only a resume after a completed pin closes the popup; the flag is cleared so this
        // happens once.
        if (hasLaunched == true && pauseState == false)
        {
            hasLaunched = false;
            closePopup();
        }        
    }
    
    private void closePopup()
	{
	    if (this.gameObject.activeSelf && ShareViralPopup.Mode == "pinterest")
	    {
            // A saved landscape layout first sets LandscapeLeft; in every case orientation ends on
            // AutoRotation.
            if (savedLayout == UISavedLayoutType.Landscape)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            Screen.orientation = ScreenOrientation.AutoRotation;
	    }
		NGUI.SetActive(this.gameObject, false);
	}
    #endregion
}
