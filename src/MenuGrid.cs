/*
 * Fills a UIGrid with one ButtonLevelLoader per level and hooks the grid into the layout and
 * scroll helpers. Awake finds the LevelManager, the UISavedLayoutSetCenterOnTarget that centers on
 * this object, and the DragPanelScrollArrows. CreateItems runs once. It builds the items and
 * repositions the grid, then points the portrait and landscape layouts at chosen items and gives
 * the scroll arrows the first and last item.
 */
using UnityEngine;

[RequireComponent (typeof(UIGrid))]
public class MenuGrid : MonoBehaviour {
	
	private LevelManager levelManager;
	private ButtonLevelLoader[] menuItems;
	private bool created;
	public GameObject menuItemPrefab;
	public UnlockLocationDialog unlockLocationDialog;
	
	[Tooltip("(Optional) When a machine is chosen, the logo will tween to match this object's position, rotation, and scale")]
	public Transform logoTweenTo;
	private UIGrid grid;
	public int itemFocusOnPortrait = 3;
	public int itemFocusOnLandscape = 1;
	private UISavedLayoutSetCenterOnTarget savedLayoutGridTarget;
	private DragPanelScrollArrows dragPanelScrollArrows;
	
	void Awake()
	{
		levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
		menuItems = new ButtonLevelLoader[levelManager.levels.Length];
		grid = GetComponent<UIGrid>();
		
		var setCenterOnTargets = FindObjectsOfType<UISavedLayoutSetCenterOnTarget>();
		foreach (var setCenterOnTarget in setCenterOnTargets)
		{
			// If several helpers center on this object, the last one found is kept.
			if (setCenterOnTarget.centerOnTarget.gameObject == gameObject)
			{
				savedLayoutGridTarget = setCenterOnTarget;
			}
		}
		
		dragPanelScrollArrows = FindObjectOfType<DragPanelScrollArrows>();
		if (dragPanelScrollArrows == null)
		{
			Debug.LogError("Did not find dragPanelScrollArrows", gameObject);
		}
	}
	
	public void CreateItems()
	{
		if (created) return;
		created = true;
		for(int i = 0; i < menuItems.Length ; i++)
		{
			ReplaceItem(i, levelManager.levels[i]);
		}
		grid.Reposition(false);

		if (savedLayoutGridTarget != null)
		{
			// itemFocusOnPortrait and itemFocusOnLandscape must be valid indices below the level
			// count.
			savedLayoutGridTarget.portraitLayout.target = menuItems[itemFocusOnPortrait].gameObject;
			savedLayoutGridTarget.landscapeLayout.target = menuItems[itemFocusOnLandscape].gameObject;
		}
		
		if (dragPanelScrollArrows != null)
		{
			// The sprite pair is preferred; the texture pair is used only when the first item has
			// no sprite.
			if (menuItems[0].levelSprite != null)
			{
				dragPanelScrollArrows.firstItem = menuItems[0].levelSprite;
				dragPanelScrollArrows.lastItem = menuItems[menuItems.Length - 1].levelSprite;
			}
			else if (menuItems[0].levelTexture != null)
			{
				dragPanelScrollArrows.firstItemTexture = menuItems[0].levelTexture;
				dragPanelScrollArrows.lastItemTexture = menuItems[menuItems.Length - 1].levelTexture;
			}
		}
	}
	
	private void ReplaceItem(int index, LevelDefinition level)
	{
		if(menuItems[index] != null)
		{
			NGUITools.Destroy(menuItems[index]);
		}
		GameObject menuItem = NGUITools.AddChild(gameObject, menuItemPrefab);
		// A zero-padded index such as "03 - " plus the level name keeps the names in slot order
		// for up to 100 items.
		menuItem.name = index.ToString("00") + " - " + level.levelName;
		menuItems[index] = (ButtonLevelLoader)menuItem.GetComponent(typeof(ButtonLevelLoader));
		menuItems[index].Setup(level, index);
		// logoTweenTo must be set, since its game object and enclosing panel are handed to every
		// item.
		menuItems[index].logoTransformTweenTo = logoTweenTo.gameObject;
		menuItems[index].logoTransformPanel = NGUITools.FindInParents<UIPanel>(logoTweenTo.gameObject);
		menuItems[index].unlockLocationDialog = unlockLocationDialog;
	}
	
	public void HighRollerChange()
	{
		// Every slot is read, so call this only after CreateItems has filled them.
		foreach( ButtonLevelLoader i in menuItems)
		{
			if(i.gameObject.activeSelf){
				i.gameObject.SendMessage("OnHighRollerChange");
			}
		}
	}
}
