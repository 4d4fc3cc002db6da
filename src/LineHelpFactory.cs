/*
 * Fills a UIGrid with one LineHelpBlock per payline of the current machine, then lays the grid
 * out.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class LineHelpFactory : MonoBehaviour 
{
    public LineHelpBlock lineBlockPrefab;

	[Tooltip("Start at this line")]
	public int startLine = 0;
	[Tooltip("Maximum number of lines to show on this factory (use this to split into pages)")]
	public int maxLines = 120;


    // Use this for initialization
	void Start()
    {
		UIGrid grid = gameObject.GetComponent<UIGrid>();

		if(startLine >= SlotsEngine.Instance.machine.numberOfLines) return;

		for(int i = startLine; i < SlotsEngine.Instance.machine.numberOfLines; i ++)
		{
			if(i >= startLine + maxLines) break;

			int[] line = SlotsEngine.Instance.machine.lineStrings[i];

			GameObject obj = NGUITools.AddChild(gameObject, lineBlockPrefab.gameObject);

			LineHelpBlock block = obj.GetComponent<LineHelpBlock>();

			// Line colours are looked up with 1-based numbers, so index i asks for colour i + 1.
			block.Init(line, LinesManager.Instance.GetLineColor(i + 1));
		}

		grid.Reposition();
    }
}
