/*
 * Hosts generated debug UI inside a UITable that is created the first time Table is read, nested
 * as table_offset and then table under this object. Creating it points UIParent at the table
 * object, so later Generate calls add their children there. After each addition and on enable, the
 * table is shifted back by half its measured size.
 */
using UnityEngine;

public class ScriptedTableOffset : ScriptedUI
{
	private UITable table;
	private GameObject tableOffsetParent;
	private GameObject tableGameObject;
	
	public UITable Table
	{
		get
		{
			if(null == table)
			{
				tableOffsetParent = NGUITools.AddChild(gameObject);
				tableOffsetParent.name = "table_offset";
				tableGameObject = NGUITools.AddChild(tableOffsetParent);
				tableGameObject.name = "table";
				table = tableGameObject.AddComponent<UITable>();
				UIParent = tableGameObject.transform;
			}
			return table;
		}
	}
	
	protected override void OnUIAdded()
	{
		Table.Reposition();
		Bounds relativBounds = NGUIMath.CalculateRelativeWidgetBounds(tableGameObject.transform);
	    // Bounds of 200 by 100 put the table at (-100, -50), keeping its z.
	    tableGameObject.transform.localPosition = new Vector3(-relativBounds.size.x/2.0f, -relativBounds.size.y/2.0f, tableGameObject.transform.localPosition.z);
	    
		Debug.LogWarning(tableGameObject.transform.localPosition);
		
		base.OnUIAdded();
	}
	
	void OnEnable()
	{
		if(null == tableGameObject)
			return;
		
		Bounds relativBounds = NGUIMath.CalculateRelativeWidgetBounds(tableGameObject.transform);
	    tableGameObject.transform.localPosition = new Vector3(-relativBounds.size.x/2.0f, -relativBounds.size.y/2.0f, tableGameObject.transform.localPosition.z);
	    
		Debug.LogWarning(tableGameObject.transform.localPosition);
	}
}
