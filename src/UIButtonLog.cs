/*
 * Button that registers with UIButtonLogManager on Awake; its press handling is empty.
 */
using UnityEngine;

public class UIButtonLog : UIButton 
{
	void Awake()
	{
		UIButtonLogManager.Register(this);
	}

	public override void OnPress(bool isPressed)
	{
	}
}
