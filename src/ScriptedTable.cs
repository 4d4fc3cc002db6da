/*
 * Passes each added-child notification on to its paired ScriptedGrid.
 */
using UnityEngine;

public class ScriptedTable : ScriptedUI
{
	public ScriptedGrid DGrid;
	
	protected override void OnUIAdded()
	{
		DGrid.TableOnUIAdded();
	}
}
