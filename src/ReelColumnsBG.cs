/*
 * Creates one background sprite per reel as children of a UIGrid once the "OnReelsInitialized"
 * notification arrives. The sprite comes from the current level's setting, and the sizes come from
 * the reel display config and the machine's row count.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class ReelColumnsBG : MonoBehaviour
{
	private UIGrid grid;
	
	public UISprite reelColumnBGPrefab;
	private UISprite[] reelColumnBG;
	
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
		
		grid = GetComponent<UIGrid>();
	}
	
	private void OnReelsInitialized(Notification notification)
	{
		StartCoroutine(CreateColumnsBG());
	}

	private IEnumerator CreateColumnsBG()
	{
		// A level set to None disables this component and creates no columns.
		if (LevelManager.CurrentLevel.reelColumnBG == LevelDefinition.ReelColumnBGOptions.None)
		{
			enabled = false;
			yield break;
		}
		
		// Despite its name this is the row count, which is the height of each column in symbols.
		int numberOfColumns = SlotsEngine.Instance.machine.numberOfRows;
		int numberOfReels = SlotsEngine.Instance.machine.numberOfReels;
		
		Vector2 padding = new Vector2(12, 32);
		// With symbolSpacing 100 and 3 rows, the size is (100 + 24, 300 + 64) = (124, 364).
		Vector2 reelSize = new Vector2(ReelsManager.Instance.reelDisplayConfig.symbolSpacing + (padding.x * 2), ReelsManager.Instance.reelDisplayConfig.symbolSpacing * numberOfColumns + (padding.y * 2));
		
		reelColumnBG = new UISprite[numberOfReels];
		for (int i = 0; i < numberOfReels; i++)
		{
			GameObject go = NGUITools.AddChild(gameObject, reelColumnBGPrefab.gameObject);
			reelColumnBG[i] = go.GetComponent<UISprite>();
			// The sprite name is the enum member's name.
			reelColumnBG[i].spriteName = LevelManager.CurrentLevel.reelColumnBG.ToString();
		}
		
		// Dividing by this object's own x scale makes the grid cells gridColumnWidth wide in the
		// parent's units; for example a local scale of 0.5 doubles the cell width.
		float scaleFix = 1f / gameObject.transform.localScale.x;
		grid.cellWidth = ReelsManager.Instance.reelDisplayConfig.gridColumnWidth * scaleFix;
		grid.Reposition(false);
		
		// The column scales are applied one frame later, after the grid has repositioned the new
		// children.
		yield return null;
		
		for(int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
		{
			reelColumnBG[i].transform.localScale = reelSize;
		}
	}
}
