/*
 * During automated play, presses this button or a random child shortly after the object is
 * enabled, by sending the NGUI OnClick message.
 */
using UnityEngine;

public class AutoPressIfAutoPlay : MonoBehaviour 
{
	public bool randomlyPressAChild = false;
	public bool countAsLevelLoad = false;
	public float delay = 0.5f;
	public void Start()
	{
		
	}
	
	public void Update()
	{
		
	}
	
	public void OnEnable()
	{
		// With the defaults, a press lands about 0.55 seconds after enabling. Nothing happens
		// unless auto-play is running when the first short wait ends.
		this.Invoke("ClickSoon", 0.05f );
	}
	
	public void ClickSoon()
	{
		if(AutoPlaySelf.playing)
		{
			if(!randomlyPressAChild)
			{
				this.Invoke("Click", delay);
			}
			else if(randomlyPressAChild)
			{
				this.Invoke("ClickAChild", delay);
			}
		}
	}
	
	public void Click()
	{
		this.gameObject.SendMessage("OnClick");
	}
	
	public void ClickAChild()
	{
		// Pick one
		int r = Random.Range(0, transform.childCount);
		
		Debug.Log("Randomly chose "+this.transform.GetChild(r).gameObject.name);
		
		NGUITools.SetActive(this.transform.GetChild(r).gameObject, true);

		if(countAsLevelLoad)
		{
			AutoPlaySelf.levelsPlayed++;
		}

		this.transform.GetChild(r).gameObject.SendMessage("OnClick");
	}

}
