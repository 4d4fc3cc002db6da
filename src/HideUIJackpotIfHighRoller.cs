/*
 * Listens for the high-roller change notification. On enable and on each change, it passes the
 * inverse of HighRollerManager.isEnabled to Show with no delay.
 */
using UnityEngine;

public class HideUIJackpotIfHighRoller : MonoBehaviour 
{
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");
	}

	void OnEnable ()
	{
        Show(!HighRollerManager.isEnabled,0);
	}

    public void OnHighRollerChange()
    {
        Show(!HighRollerManager.isEnabled, 0);
    }

    void Show(bool state, float delay)
    {

    }
	
}
