/*
 * Grid for generated debug UI. After each added child it repositions the UIGrid. With
 * StretchableCells set, it also grows the cell width and height to fit the largest child, and it
 * waits until OnEnable to do this while the grid is inactive in the hierarchy.
 */
using UnityEngine;

[RequireComponent (typeof (UIGrid))]
public class ScriptedGrid : ScriptedUI
{
	private UIGrid grid;
	
	public bool StretchableCells;
	/// <summary>
	/// Set when cell sizing was skipped because the grid was inactive.
	/// </summary>
	private bool checkCellSettingsOnEnable = false;
	
	public UIGrid Grid
	{
		get
		{
			if(null == grid)
			{
				grid = GetComponent<UIGrid>();
			}
			return grid;
		}
	}
	

	protected override void OnUIAdded()
	{
		// Need this line so that data in our struct matches data in our grid component
		Grid.Reposition(false);
		
		// Assume that our cells need to be adjusted if our bounds is larger than our default cell size
		if(StretchableCells)
		{
			if( !grid.gameObject.activeInHierarchy )
			{
				checkCellSettingsOnEnable = true;
			}else
			{
				CheckGridCellSettings();
			}
		}
		
		base.OnUIAdded();
	}
	
	void OnEnable()
	{
		if( checkCellSettingsOnEnable && StretchableCells )
		{
			CheckGridCellSettings();
			checkCellSettingsOnEnable = false;
		}
	}
	
	private void CheckGridCellSettings()
	{
		float x = 0;
		float y = 0;
		for( int i = 0; i < this.transform.childCount; i++ )
		{
			Transform childTransform = this.transform.GetChild(i);
			Bounds bounds;
			UILabel label = childTransform.gameObject.GetComponent<UILabel>();
			if( null != label )
			{
				// A label's size is its relative size times its scale. Other children use their
				// widget bounds.
				float labelWidth = label.relativeSize.x * label.transform.localScale.x;
				float labelHeight = label.relativeSize.y * label.transform.localScale.y;
				bounds = new Bounds(childTransform.localPosition, new Vector3(labelWidth, labelHeight, 1.0f));
			}
			else{
				bounds = NGUIMath.CalculateRelativeWidgetBounds(childTransform);
			}
			if(bounds.size.x > x)
			{
				x = bounds.size.x;
			}
			if(bounds.size.y > y)
			{
				y = bounds.size.y;
			}
		}
		
		// Cells only grow and never shrink. A 100-wide cell with a 140-wide child becomes 140
		// wide, and the grid is laid out again.
		bool repositionGrid = false;
		if(Grid.cellWidth < x)
		{
			Grid.cellWidth = x;
			repositionGrid = true;
		}
		if(Grid.cellHeight < y)
		{
			Grid.cellHeight = y;
			repositionGrid = true;
		}
		
		if(repositionGrid)
			Grid.Reposition(false);
	}
	
	/// <summary>
	/// Lets ScriptedTable run this protected hook from outside.
	/// </summary>
	public void TableOnUIAdded()
	{
		OnUIAdded();
	}
}
