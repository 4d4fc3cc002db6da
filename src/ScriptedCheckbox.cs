/*
 * Exposes this object's required UICheckbox, looked up once and cached.
 */
using UnityEngine;

[RequireComponent (typeof (UICheckbox))]
public class ScriptedCheckbox : ScriptedUI
{
	private UICheckbox checkbox;
	
	public UICheckbox Checkbox
	{
		get
		{
			if(null == checkbox)
			{
				checkbox = GetComponent<UICheckbox>();
			}
			return checkbox;
		}
	}
}
