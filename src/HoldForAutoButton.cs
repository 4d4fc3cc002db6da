/*
 * Starts auto-spin after a press held for activateTime seconds; Update ends the hold itself once
 * the threshold is reached.
 */
using UnityEngine;

public class HoldForAutoButton : MonoBehaviour
{
	public float activateTime = 2.0f;
	float holdTime;
	bool holding;
	
	void Start () 
	{
	}
	
	void OnPress(bool isDown)
	{
		if (isDown)
			holdPress();
		else if(!isDown)
			holdRelease();
	}
	
	void holdPress()
	{
		holdTime = 0;
		holding = true;
	}
	
	void Update()
	{
		if (holding)
		{
			// Dividing by timeScale counts real seconds, so slowed game time does not lengthen the
			// hold.
			holdTime += Time.deltaTime / Time.timeScale;
			
			if (holdTime >= activateTime)
			{
				holdRelease();
			}
		}
	}
	
	void holdRelease()
	{
		if (holdTime >= activateTime)
		{
			ButtonAutoSpin.Instance.StartAutoSpin();
		}
		
		holdTime = 0;
		holding = false;
	}
}
