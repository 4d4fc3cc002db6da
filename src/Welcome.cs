/*
 * Shows a localized welcome or welcome-back message once per app session and counts visits in
 * PlayerPrefs under timesVisited. The message is hidden again after duration seconds.
 */
using UnityEngine;

public class Welcome : MonoBehaviour
{
	public UILabel welcomeLabel;
	public GameObject welcomeObject;
	public UISprite hostLady;
	public ParticleSystem particleSystem;
	
	public int timesVisited;
	public bool deleteKey;
	
	public float duration = 5f;
	
	public string welcomeKey = "welcome";
	public string welcomeBackKey = "welcome_back";

	public bool disableWelcome;
	
	/// <summary>
	/// Static, so it survives scene reloads and limits the message to the first Welcome started in
	/// the process.
	/// </summary>
	public static int sessionPlays = 0;
	
	void Start ()
	{
		if (!disableWelcome)
		{
			IncrementVisits();
		}

		if(particleSystem)
		{
			particleSystem.Play();			
		}
		
		// The hide is scheduled even when no message was shown.
		Invoke("HideWelcome", duration);
	}
	
	void Awake()
	{		
	}
	
	void Update()
	{
		// Inspector toggle that wipes the stored visit count, so the next session shows the
		// first-visit message again.
		if(deleteKey)
		{
			deleteKey = false;
			PlayerPrefs.DeleteKey("timesVisited");
		}	
	}
	
	void IncrementVisits()
	{	    
		if(sessionPlays > 0)
    		return;

		timesVisited = PlayerPrefs.GetInt("timesVisited", 0);
	    
		string msg = welcomeBackKey;
		if(timesVisited <= 0)
		{
			msg = welcomeKey;
		}

		ShowWelcome(Localization.Localize(msg, string.Empty));
			
		sessionPlays++;
			
		timesVisited++;
			   
		PlayerPrefs.SetInt("timesVisited", timesVisited);
	}
	
	void SetMessage(string message)
	{
		welcomeLabel.text = message;
	}

	void ShowWelcome(string message)
	{
		SetMessage(message);
		welcomeObject.SetActive(true);
		ConnectionlessPopupManager.GetWindow<WindowQueueOccupier>().SetProxyAndEnable(this.welcomeObject);
	}
	
	void HideWelcome()
	{
		welcomeObject.SetActive(false);
	}
}
