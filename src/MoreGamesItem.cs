/*
 * Shows one promoted game in the more-games list: SetParams sets its uppercased title, package
 * name, locally cached icon and play or install state. Clicks are accepted only after the icon has
 * been applied, and only once per SetParams. Each accepted click is posted as a MoreGamesItemClick
 * notification carrying the package name, which MoreGamesPopup uses to open the game.
 */
using UnityEngine;
using System;

public class MoreGamesItem : MonoBehaviour
{
	#region Inspector
	
	public Color playColor = Color.green;
	public Color installColor = Color.yellow;
	
	public UITexture texture;
	
	public UICarouselDraggableItem MCDraggable;
	
	public GameObject colliderObject;
	public GameObject playButtonUI;
	public GameObject installButtonUI;
	public UILabel gameTitle;

    public UITexture radialLight;
    public UISprite fluorescent;
    public GameObject comingSoon;
	#endregion
	
	
	[HideInInspector] private bool hasClicked = false;
	private string packageName;
	private bool registeredEvent = false;
	private bool isSetUp = false;
	private int ghostNumber;
	private bool imageLoaded;
	
	void OnButtonClick(GameObject sender = null) {
		Debug.Log("MoreGamesItem - OnButtonClick "+packageName);
		// isSetUp turns true only once an icon texture is applied, so items without a local icon
		// ignore clicks; hasClicked blocks repeats until CheckInstallation resets it.
		if( !hasClicked && isSetUp )
		{
            hasClicked = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "MoreGamesItemClick", new System.Collections.Hashtable {
                {"packageName", packageName}
            });
		}
	}
	
	public void SetParams(pririto.plugins.InstalledAppsPlugin.GameApp gameApp)
	{
        SetLabel(gameApp.GetGameName());
        packageName = gameApp.GetPackageName();

        LoadAsset(gameApp.GetAssetName());
        CheckInstallation(gameApp.isInstalled);
	}

    // Local asset only
    private void LoadAsset(string _assetName)
    {
        // Loads only from local storage, and only once per item; if the icon is absent, the
        // coming-soon object is left as it is.
        string nameForServer = "networkgameicon" + _assetName;

        if (pririto.net.ImageRequest.ImageInLocal(nameForServer) && ! imageLoaded)
        {
            NGUITools.SetActive(comingSoon, false);

            OnImageLoaded(pririto.net.ImageRequest.LoadLocally(null, nameForServer));
            
        }
    }

    private void OnImageLoaded(Texture2D t)
	{	
        // Set before the null check, so a null texture still stops later LoadAsset calls from
        // trying again.
        imageLoaded = true;

		if(t == null)
		{
			return;
		}

		//WAS AN ERROR WHERE THIS OBJECT STILL RECIEVES IMAGE REQUEST LOADING WHICH IS ALREADY DESTROYED FROM SCENELOADER
		if (texture != null)
		{
			texture.mainTexture = t;
			texture.enabled = true;
			isSetUp = true;
		}
		else
		{
			ghostNumber ++;
			Debug.LogError("Detected zombie ghost object "+ghostNumber + " time(s), this is OK but potential fix in VPoker as of 09 Mar 2015. Ask Alex/Sam.");
		}
	}

    public void SetLabel(string gameName)
    {
        gameTitle.text = gameName.ToUpper();
	}

    private void SetColor(bool isInstalled)
    {
        if (radialLight)
        {
            // Installed games use playColor and others installColor; the same flag picks the play
            // or install button in CheckInstallation.
            radialLight.color = (isInstalled) ? playColor : installColor;
        }
        if (fluorescent)
        {
            fluorescent.color = (isInstalled) ? playColor : installColor;
        }
    }
	
	public void CheckInstallation(bool isInstalled)
	{
		hasClicked = false;

        SetColor(isInstalled);
        
        NGUITools.SetActive(playButtonUI, isInstalled);
        NGUITools.SetActive(installButtonUI, !isInstalled);
	}
}
