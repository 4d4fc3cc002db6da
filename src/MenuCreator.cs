/*
 * On Start, fills this UIGrid object with one ButtonLevelLoader per level, or two per level when
 * doubleItems is set. Each child gets level i modulo the level count and that machine's color, and
 * the carousel is repositioned once children exist.
 */
using UnityEngine;

[RequireComponent (typeof(UIGrid))]
public class MenuCreator : MonoBehaviour {
	
	public LevelManager levelManager;
	public Camera carouselCam;
	public UICarousel carousel;
	public ButtonLevelLoader prefab;
	public bool doubleItems;
	
	void Start () {
		CreateItems();
	}
	
	private bool isCreated = false;
	void CreateItems()
	{
		if(isCreated == false)
		{
			isCreated = true;
			int quantity = levelManager.levels.Length;
			int index = 0;
			if(doubleItems)
			{
				quantity *= 2;
			}
			for(int i=0;i < quantity;i++)
			{
				ButtonLevelLoader newText = NGUITools.AddChild(this.gameObject, prefab.gameObject).GetComponent<ButtonLevelLoader>();
				index = i;
				if(doubleItems)
				{
					index = i % levelManager.levels.Length;
				}
				// With 4 levels doubled to 8, child 6 is set up with level 2.
				newText.Setup(levelManager.levels[i % levelManager.levels.Length], i % levelManager.levels.Length);
				newText.machineColor.SetColor(i % levelManager.levels.Length);
			}
			if(transform.GetChildCount() > 0)
			{
				RepositionCarousel();
			}
		}
		else
		{
			return;
		}
	}
	
	void RepositionCarousel()
	{
		carousel.Reposition();
	}
}
