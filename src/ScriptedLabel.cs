/*
 * Exposes this object's UILabel, looked up once and cached.
 */
using UnityEngine;

public class ScriptedLabel : ScriptedUI
{
	private UILabel label;
	
	public UILabel Label
	{
		get
		{
			if(null == label)
			{
				label = GetComponent<UILabel>();
			}
			return label;
		}
	}
}
