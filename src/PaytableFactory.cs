/*
 * At Start, adds one paytable row per line symbol of the current machine under the UIGrid,
 * initializes each row with its symbol, and lays out the grid once all rows are added. When there
 * are more than eight symbols, the factory is first moved and rescaled to match a second
 * transform.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class PaytableFactory : MonoBehaviour
{
	public PaytableSpriteCluster prefab;
	
	[Tooltip("Maximum number of items to show. Starts from the highest value, so for example '4' will only show the 4 top value line symbols")]
	public float maxItemsToShow = 32;
	
	//where to put the factory when there are 8 rows to show due to a super scatter
	public Transform over8ItemsMatchTranform;

	void Start()
	{
		UIGrid grid = gameObject.GetComponent<UIGrid>();
		
		//fill the rows
		int numOfRows = SlotsEngine.Instance.machine.lineSymbols.Count;
		
		//initialize the position if its past the standard point
		if (over8ItemsMatchTranform != null  &&  numOfRows > 8)
		{
			Vector3 newPosition = over8ItemsMatchTranform.position;
			transform.position = newPosition;
			transform.localScale = over8ItemsMatchTranform.localScale;
		}
		
		for (int i = 0; i < numOfRows; i++)
		{
			//don't show more items then we are supposed to
			if (i < numOfRows - maxItemsToShow)
			{
				continue;
			}
			
			GameObject pairRow = NGUITools.AddChild(gameObject, prefab.gameObject);
			// Rows are named by their 1-based index.
			pairRow.name = (i+1).ToString();
			PaytableSpriteCluster ps = pairRow.GetComponent<PaytableSpriteCluster>();
			ps.Init(SlotsEngine.Instance.machine.lineSymbols[i]);
		}
		
		grid.Reposition(false);
	}
}
