using UnityEngine;

//to disable the power spins animation on machines which dont support no power spins


public class HideIfPowerSpinsDisabled : MonoBehaviour 
{
	public bool invertNormalLogic;
	public bool hideIfEnabled = false;
	
	void OnEnable ()
	{
		if (!LevelManager.CurrentLevel.hasPowerSpins && hideIfEnabled==false)
		{
			NGUITools.SetActive (gameObject, invertNormalLogic);
			
		}
		if (LevelManager.CurrentLevel.hasPowerSpins && hideIfEnabled==true)
		{
			NGUITools.SetActive (gameObject, false);
		}
	}


	void Update() 
	{
	
	}
}
