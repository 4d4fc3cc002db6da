/*
 * Five seconds after each OnDataReady, shows the share popup at most once for Facebook and at most
 * once for Pinterest, tracked in PlayerPrefs. Facebook needs level 4 and sharing support;
 * Pinterest needs two levels past the Facebook showing. In the editor, Y forces the Pinterest
 * popup and M grants 100 credits.
 */
using UnityEngine;

public class ViralPopupPopper : MonoBehaviour
{
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    private void OnDataReady()
    {
        // Restarts the delay so repeated data-ready events lead to a single check.
        CancelInvoke();
        Invoke("CheckVirals", 5);
    }

    private void CheckVirals()
    {
        if (App.Player.level >= 4 && FacebookPlugin.CanShareDialog() && PlayerPrefs.GetInt("TimesShownFacebookViral", 0) < 1)
        {
            ShareViralPopup.Mode = "facebook";
            ConnectionlessPopupManager.EnableWindow<ShareViralPopup>(128);
            PlayerPrefs.SetInt("LevelShownFacebookViral", App.Player.level);
            PlayerPrefs.SetInt("TimesShownFacebookViral", 1);
            PlayerPrefs.Save();
            // When Facebook is shown, Pinterest is considered no earlier than the next check.
            return;
        }

        // Facebook shown at level 5 makes Pinterest eligible at 7; if Facebook never showed, the
        // default of 4 gives 6.
        int levelForPinterest = PlayerPrefs.GetInt("LevelShownFacebookViral", 4) + 2;
        if (App.Player.level >= levelForPinterest)
        {
            if (PinterestPlugin.CanPinIt() && PlayerPrefs.GetInt("TimesShownPinterestViral", 0) < 1)
            {
                ShareViralPopup.Mode = "pinterest";
                ConnectionlessPopupManager.EnableWindow<ShareViralPopup>(128);
                PlayerPrefs.SetInt("TimesShownPinterestViral", 1);
                PlayerPrefs.Save();
            }
        }

    }

    void Update()
    {
        if ( Application.isEditor && Input.GetKeyUp(KeyCode.Y) ) 
        {
            ShareViralPopup.Mode = "pinterest";
            ConnectionlessPopupManager.EnableWindow<ShareViralPopup>(128);
        }

        if ( Application.isEditor && Input.GetKeyUp(KeyCode.M) ) 
        {
            App.Player.AddCredits(100);
            ItemsGrantedWindow.Show("YOU HAVE EARNED", 100, "collect");
        }
        
    }
}
