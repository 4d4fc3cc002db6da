/*
 * Floating debug HUD that hides its inherited label and leaves its table unsorted.
 */
using UnityEngine;

public class ScriptedFloatingHud : DebugInfoPanel
{
	public UILabel windowTitle;
	
	void Start()
	{
		NGUITools.SetActive(label.gameObject, false);
		table.sorted = false;
	}
	
	void Update()
	{
	}
}
