/*
 * Builds the machine-select carousel with one menu button per level from the scene's LevelManager,
 * or two per level when doubleItems is set. Each button is wired to the carousel camera and the
 * carousel. The stored button array is later reused to attach debug overlays and to refresh a
 * button once its machine finishes downloading. CreateItems needs Awake to have found the level
 * manager, and the other methods need CreateItems to have filled the array.
 */
using UnityEngine;

public class BLLCreator : MonoSingleton<BLLCreator> {
	
	// Sub-components
	public Camera carouselCam;
	public UICarousel carousel;
	
	// How to build the menu buttons
	public ButtonLevelLoader menuItemPrefab;
	public bool doubleItems = false;
	
	// Reference back to the level manager
	private LevelManager levelManager;
	private ButtonLevelLoader[] menuItems;
	
	// How we decide whether this has been done or not yet
	private bool isCreated = false;
	
	private bool buttonDebuggersOn = false;
	[SerializeField] private ButtonLevelLoaderDebugger buttonDebuggerPrefab;
	

	void Awake ()
	{
		this.levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
	}
	
	public void CreateItems()
	{
		if(!this.isCreated)
		{
			int levelIndex = 0;
			
			int count = levelManager.levels.Length;
			// With doubleItems, 5 levels give 10 buttons, and index i maps back to level i % 5, so
			// button 7 shows level 2.
			if(doubleItems) count *= 2;
			
			this.menuItems = new ButtonLevelLoader[count];
			
			for (int i = 0; i < count; i++)
			{
				levelIndex = i;
				if(doubleItems) levelIndex = i % levelManager.levels.Length;
				
				
				ButtonLevelLoader newItem = NGUITools.AddChild(this.carousel.gameObject, this.menuItemPrefab.gameObject).GetComponent<ButtonLevelLoader>();
				
				newItem.Setup(levelManager.levels[levelIndex], levelIndex);
				
				newItem.MCTiltAngle.cam = this.carouselCam;
				newItem.MCTiltAngle.carousel = this.carousel;
				newItem.MCDraggable.carousel = this.carousel;
				newItem.MCAdditiveFade.carousel = this.carousel;
				
				newItem.machineColor.SetColor(levelIndex);
				
				// Names use the button index, not the level index, so doubled buttons stay
				// distinct (s2 and s7 both show level 2).
				newItem.gameObject.name = "s"+i;
				
				this.menuItems[i] = newItem;
				
			}
			
			if(transform.childCount > 0) RepositionCarousel();

		}
	}
	
	void RepositionCarousel()
	{
			this.carousel.Reposition();
	}
	
	public void ShowButtonDebuggers()
	{
		// The flag keeps a second call from stacking duplicate debuggers on each button.
		if(!buttonDebuggersOn)
		{
			buttonDebuggersOn = true;
			
			foreach( ButtonLevelLoader bll in this.menuItems)
			{
				if(bll)
				{
					GameObject debugger = NGUITools.AddChild(bll.gameObject, this.buttonDebuggerPrefab.gameObject);
				
					// Get Component
					ButtonLevelLoaderDebugger debuggerComp = debugger.gameObject.GetComponent<ButtonLevelLoaderDebugger>();
				
					// Add to this button LL
					bll.AttachToButtonDebugger(debuggerComp);
				}
				
				
				
			}
		}
	}
	
	public void NotifyMachineDownloaded(string machineName)
	{
		foreach( ButtonLevelLoader bll in this.menuItems)
		{
			if(bll)
			{
				if(bll.levelDef.levelName == machineName)
					bll.RefreshFromDownload();
			}
		}
	}
}
