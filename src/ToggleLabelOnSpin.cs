/*
 * Shows or hides a label around spins. OnSpinStarted and OnSpinEnded notifications set
 * label.enabled from the visibleWhenSpinning and visibleWhenNormal flags. OnEnable sets it from
 * ReelsManager's current spin state.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class ToggleLabelOnSpin : MonoBehaviour {

	private UILabel label;
	private string originalText;
	private bool toggled;

	public string textWhenSpinning = "Alt Text";
	public bool visibleWhenSpinning = true;
	public bool visibleWhenNormal = true;
	public bool ignoreIfTumbler = true;

	private bool firstRun = true;
	
	void Awake()
	{
		label = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		originalText = label.text;
	}
	
	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

		// Start runs after the first OnEnable, so on first activation these two checks override
		// what OnEnable chose.
		if (visibleWhenNormal == false)
		{
			label.enabled = false;
		}
		
		if(firstRun && visibleWhenNormal)
		{
			label.enabled = true;
			firstRun = false;
		}
	}

	public void OnEnable()
	{
		if (ReelsManager.Instance.GetSpinState() != ReelsManager.SpinState.Idle)
		{
			// visibleWhenSpinning is tested first, so visibleWhenNormal only matters here when
			// visibleWhenSpinning is false.
			if (visibleWhenSpinning)
			{
				label.enabled = false;
			}
			else if (visibleWhenNormal)
			{
				label.enabled = true;
			}
		}
		else
		{
			if (visibleWhenSpinning)
			{
				label.enabled = true;
			}
			else if (visibleWhenNormal)
			{
				label.enabled = false;
			}
		}
	}
	
	public void OnSpinStarted (Notification notification)
	{
		Debug.LogError("This debug is here to verify if this is beign used. I guess it is");
		if (visibleWhenNormal == false)
		{
			label.enabled = true;		
		}
		// Runs after the check above, so with both flags false the label ends hidden.
		if (visibleWhenSpinning == false)
		{
			label.enabled = false;
		}
	}
	
	public void OnSpinEnded(Notification notification)
	{
		Debug.LogError("This debug is here to verify if this is beign used. I guess it is");
		if (visibleWhenSpinning == false)
		{
			label.enabled = true;
		}
		// As in OnSpinStarted, this later check wins: with both flags false the label stays
		// hidden.
		if (visibleWhenNormal == false)
		{
			label.enabled = false;		
		}
	}

}
