using UnityEngine;

public class ActivateOnCreditsCountingUp : MonoBehaviour
{
	public
	GameObject	gameObjectToActivate;

	// Use this for initialization
	void Awake ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerCreditsCountingUp");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnPlayerCreditsCountingUp()
	{
		if (gameObjectToActivate)
			NGUITools.SetActive(gameObjectToActivate, true);

		MonoSingleton<GameControlUI>.Instance.UpdatePowerUp();
	}
}
