/*
 * A lobby carousel entry whose sprite name decides its behaviour. The text before the first '-' is
 * the scene to load. A name containing "buy" hides the play button. A second segment is matched
 * against FeatureLocker's feature names. A click opens the credits store when the play button is
 * hidden; otherwise it loads the scene and, when launchOption is set, records the feature for
 * FeatureLocker and in PlayerPrefs.
 */
using UnityEngine;

public class LobbyItem : MonoBehaviour
{
    public UISprite sprite;
    public UICarouselItemTiltAngle MCTiltAngle;
    public UICarouselDraggableItem MCDraggable;
    public GameObject colliderObject;
    public GameObject playButtonUI;
    public bool launchOption;

    [HideInInspector]
    public string featureName = string.Empty;
    private string sceneName = string.Empty;

    /// <summary>
    /// Blocks repeat clicks. Only the store branch clears it, so a click that loads a scene cannot
    /// fire again.
    /// </summary>
    private bool hasClicked;
    private GeneralPurchaseWindow generalPurchaseWindow;

    private void Start()
    {
        UIEventListener.Get(colliderObject).onClick += OnButtonClick;
        // Parsing reads whatever sprite name is set by the time Start runs, which for spawned
        // items includes the one given by SetSprite.
        ParseSpriteNames();
    }

    public void SetSprite(string name)
    {
        sprite.spriteName = name;
        sprite.MakePixelPerfect();
    }

    private void OnButtonClick(GameObject sender)
    {
        if (!hasClicked) {
            hasClicked = true;
            LaunchScene ();
        }
    }

    void LaunchScene(){

        // The play button is hidden for "buy" sprites, so a click opens the store instead and
        // re-arms the button.
        if (!playButtonUI.activeSelf){
            StoreViewUI.Instance.OpenStore(Consumable.credits);
            hasClicked = false;
            return;
        }

        Debug.Log("[GameLobby] Attempting to load scene "+sceneName);
		if(launchOption)
		{
			FeatureLocker.featureToLaunch = featureName;
            PlayerPrefs.SetString("GameMode", featureName);   
		}
        Application.LoadLevel(sceneName);
    }
	
    private void ParseSpriteNames()
    {
        // Example: "Slots-bonus" gives scene "Slots" and feature fragment "bonus".
        string[] spriteInfo = sprite.spriteName.Split('-');
        sceneName = spriteInfo[0];
        if (sprite.spriteName.Contains("buy"))
            NGUITools.SetActive(playButtonUI, false);

        // A featureName already set to something other than "NONE" is kept, and launchOption is
        // left as it was.
        if (!string.IsNullOrEmpty(featureName) && featureName != "NONE") { return; }

        if (spriteInfo.Length > 1)
        {
            featureName = FindFeature(spriteInfo[1]);
            if (!string.IsNullOrEmpty(featureName))
            {
                launchOption = true;
            }
        }
    }

    private string FindFeature(string subName)
    {
        string lowercase = subName.ToLower();
        for (int i = 0; i < FeatureLocker.Instance.featureList.Count; i++)
        {
            string name = FeatureLocker.Instance.featureList[i].featureName;
            // The match ignores case and looks for a substring; the first feature in list order
            // wins, and an empty string means no match.
            if(name.ToLower().Contains(lowercase)) { return name; }
        }
        return string.Empty;
    }
}
