/*
 * Drives the spin button. Clicks go to ReelsManager unless the machine's next token is a free
 * spin. Each OnSpinStateChanged notification rewrites the label and enabled state from
 * ReelsManager's current spin state.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class SpinButton : MonoBehaviour 
{
	public UILabel spinLabel;
	UIButton button;
	
	void Awake () 
	{
		button = gameObject.GetComponent(typeof(UIButton)) as UIButton;
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStateChanged");
	}
	
	void OnClick()
	{
		if(SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
		{
			ReelsManager.Instance.SpinButtonPressed();
		}
		else if(Application.isEditor) // still in freespin token, (ignore this input)
		{	
			Debug.LogError("Not allowing Spin (PRESSED WHEN NEXT TOKEN IS FREESPIN).. "+SlotsEngine.Instance.machine.NextToken());
		}
		else
		{
			Debug.Log("Not allowing Spin (PRESSED WHEN NEXT TOKEN IS FREESPIN).. "+SlotsEngine.Instance.machine.NextToken());
		}
	}
	
	/// <summary>
	/// The null default lets this also be called directly, without a notification.
	/// </summary>
	void OnSpinStateChanged(Notification notification = null)
	{
		ReelsManager.SpinState state = ReelsManager.Instance.GetSpinState();
		// Starting from the current text means Windup and tumbler cases keep whatever label was
		// showing and only change enabled.
		string labeltxt =  spinLabel.text;
		switch(state)
			{
				case ReelsManager.SpinState.Spin:
					if(!ReelsManager.Instance.isTumbler)
					{
						labeltxt = "STOP";
						button.isEnabled = true;
					}
					else
					{
						button.isEnabled = false;	
					}
				break;
				case ReelsManager.SpinState.EndOfSpin:
				if(!ReelsManager.Instance.isTumbler)
					{
						labeltxt = "STOP";
						button.isEnabled = true;
					}
					else
					{
						button.isEnabled = false;	
					}
				break;
				case ReelsManager.SpinState.Windup:
					button.isEnabled = false;	
				break;
				default:
					labeltxt = "SPIN!";
					// Idle and other states show SPIN! but keep the button disabled while the next
					// token is a respin.
					button.isEnabled = (SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.RESPIN);
				break;
			}
			
		spinLabel.text = labeltxt;
	}
}
