/*
 * Builds a ring of machine buttons, one per level or two per level when doubled, each placed on a
 * circle around menuItemRoot and wired to its level. CreateItems must run once before Update does
 * anything. Update then keeps active only the items whose world Z is below hideAtZ. Once the
 * delayed ShowTotalWinnings call has set the shared static flag, Update also asks those visible
 * items to show their winnings. Scroll turns either the hinge object, clamped to the hinge limits,
 * or menuItemRoot itself, and spinning stays true until iTween calls SpinFinished.
 */
using UnityEngine;

public class MenuCarousel : MonoBehaviour
{
	private LevelManager levelManager;
	
	public int stopPosition;
	public float radius = 2.5f;
	public float menuItemScale = 5f;
	private GameObject[] menuItems;
	public bool doubleNumberOfItems;
	public GameObject menuItemPrefab;
	public Transform menuItemRoot;
	[Tooltip("(Optional) Used to add additional GameIcons on top or behind, for example a glow effect")]
	public GameObject menuItemPrefabAdditional;
	[System.NonSerialized]
	public bool spinning;
	/// <summary>
	/// Held as a float so 360/stops divides in floating point; with 8 items each stop is 45
	/// degrees.
	/// </summary>
	private float stops;
	private float stopAngleIncrement;
	private float angle; //the spin angle
	private float nextStopAngle;//the position in the circle
	public iTween.EaseType spinTweenType;
	public HingeJoint hinge;
	public float hideAtZ;
	
	/// <summary>
	/// Static, so every carousel shares it; it stays set until Awake or HideTotalWinnings clears
	/// it.
	/// </summary>
	public static bool ShowingTotalWinnings = false;
	public float scrollSpinTime = 0.7f;	
	public float swipeSpinTime = 0.05f;	
	public int scrollNumberOfItems = 3;	
	public int swipeNumberOfItems = 2;	
	public float swipeMinimum = 2f;
	private float lastRotation;
	[Tooltip("(Optional) When a machine is chosen, the logo will tween to match this object's position, rotation, and scale")]
	public Transform logoTweenTo;
	[Tooltip("(Optional) Plug a panel into this, and it will fade in when a level is chosen, good for splash screens or transitions")]
	public UIPanel fullScreenFadePanel;
	
	public float totalDotsDuration = 3f;
	public float minDotDuration = 0.05f;
	public float startDotDelay = 2f;
	
	void Awake()
	{
		levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
		// Doubling sizes the array at twice the level count; ReplaceItem maps each slot back to a
		// level with a modulo, so the second half repeats the first.
		if(!doubleNumberOfItems)
		{
			menuItems = new GameObject[levelManager.levels.Length];
		}
		else
		{
			menuItems = new GameObject[levelManager.levels.Length*2];
		}
		ShowingTotalWinnings = false;
	}

	public void Start()
	{
		stops = menuItems.Length;
		if(stops<1)
		{
			Debug.LogError("stopValues not set on reel");
		}
		stopAngleIncrement = 360/stops;
	}
	
	public void Update()
	{
		// Does nothing until CreateItems has filled menuItems, since the loop below reads every
		// slot.
		if(hinge && created)
		{
			// localRotation.y is the quaternion's y component, not an angle in degrees; a change
			// in it, or a moved hinge, triggers a visibility pass.
			if(hinge.transform.hasChanged || transform.localRotation.y != lastRotation)
			{
				lastRotation = transform.localRotation.y;
				for(int i=0;i<menuItems.Length;i++)
				{
					// Items nearer than hideAtZ in world space are activated, and the rest are
					// deactivated.
					if(menuItems[i].transform.position.z < hideAtZ)
					{
						NGUITools.SetActive(menuItems[i],true);
						if(ShowingTotalWinnings)
						{
							menuItems[i].SendMessage("ShowTotalWinnings", SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						NGUITools.SetActive(menuItems[i],false);
					}
				}
			}
		}
		
	}
	
	public void ShowTotalWinnings()
	{
		ShowingTotalWinnings = true;
	}
	
	public static void HideTotalWinnings()
	{
		ShowingTotalWinnings = false;
	}

	private bool created = false;
	public void CreateItems()
	{
		// Runs once only; later calls return at once, so this path never builds the items twice.
		if(created) return;
		created = true;
		stops = menuItems.Length;
		if(stops<1)
		{
			Debug.LogError("symbols not set on reel");
		}
		stopAngleIncrement = 360/stops;
		
		for(int i=0;i < stops;i++)
		{
			// On the first pass every slot is null, so ReplaceItem only creates the items.
			ReplaceItem(i,menuItems[i]);
		}
		// After four seconds the static flag is set, and the next visibility pass sends
		// ShowTotalWinnings to visible items.
		Invoke("ShowTotalWinnings",4f);
	}

	public void ReplaceItem(int stopNumber, GameObject newItem)
	{
		int itStopNumber = stopNumber;
		
		// The incoming object is stored and then destroyed if non-null, so the slot always ends up
		// holding a fresh prefab instance, never newItem.
		menuItems[itStopNumber] = newItem;
		if (menuItems != null && menuItems[itStopNumber] != null)
			NGUITools.Destroy(menuItems[itStopNumber]);
		
		menuItems[itStopNumber] = NGUITools.AddChild(menuItemRoot.gameObject, menuItemPrefab);
		// Each item is turned by minus its stop angle about Y and then moved radius units along
		// its own Z axis, which puts it on the circle; with 12 items, slot 3 faces -90 degrees,
		// 2.5 units out.
		menuItems[itStopNumber].transform.localRotation = Quaternion.Euler(0,-(stopAngleIncrement*itStopNumber),0);
		menuItems[itStopNumber].transform.Translate(0,0, -radius);
		menuItems[itStopNumber].name = "s" + itStopNumber; 
		
		ButtonLevelLoader buttonLevelLoader = (ButtonLevelLoader)menuItems[itStopNumber].GetComponent(typeof(ButtonLevelLoader));
		// The slot index modulo the level count picks the level: with 5 levels doubled to 10
		// slots, slot 7 gets level 2.
		buttonLevelLoader.Setup(levelManager.levels[itStopNumber%levelManager.levels.Length],itStopNumber % levelManager.levels.Length);
		
		if(menuItemPrefabAdditional)
		{
			// The optional extra object sits at the same spot and angle but is not stored in
			// menuItems.
			GameObject newBackground = NGUITools.AddChild(menuItemRoot.gameObject, menuItemPrefabAdditional);
			newBackground.transform.localRotation = Quaternion.Euler(0,-(stopAngleIncrement*itStopNumber),0);
			newBackground.transform.Translate(0,0, -radius);
			newBackground.name = "bg_" + itStopNumber; 
			SetColorToMachine setColor = newBackground.GetComponent<SetColorToMachine>();
			if(setColor)
			{
				setColor.SetColor(itStopNumber % levelManager.levels.Length);
			}
				
		}
	}
	
	public void ScrollRight()
	{
		Scroll(scrollNumberOfItems,scrollSpinTime);
	}
	
	public void ScrollLeft()
	{
		Scroll(-scrollNumberOfItems,scrollSpinTime);
	}
	
	public void SwipeRight()
	{
		Scroll(swipeNumberOfItems,swipeSpinTime);
	}
	
	public void SwipeLeft()
	{
		Scroll(-swipeNumberOfItems,swipeSpinTime);
	}
	
	public void Scroll(int spinDirection, float spinTime)
	{
		if(hinge.useLimits)
		{
			// With hinge limits, the step is clamped so the hinge's Euler Y stays within them:
			// with limits 0 to 180, Y at 150, 30-degree stops and 3 steps, the step of 90 would
			// reach 240, so only 30 degrees are added.
			float totalAngle = stopAngleIncrement*spinDirection;
			if(hinge.gameObject.transform.localRotation.eulerAngles.y + totalAngle < hinge.limits.min)
			{
				totalAngle = hinge.limits.min- hinge.gameObject.transform.localRotation.eulerAngles.y;
			}
			else if(hinge.gameObject.transform.localRotation.eulerAngles.y + totalAngle > hinge.limits.max)
			{
				totalAngle = hinge.limits.max- hinge.gameObject.transform.localRotation.eulerAngles.y;
			}
			
			iTween.RotateAdd(hinge.gameObject,iTween.Hash("y",totalAngle,
					"isLocal",true,
					"time",spinTime,
					"delay",(double)0,
					"easeType",spinTweenType,
					"onComplete","SpinFinished",
					"onCompleteTarget",this.gameObject
					));
			spinning = true;
		}
		else
		{
			nextStopAngle += 36*spinDirection;
		   	// Without limits, the whole menuItemRoot is turned about Y by whole stops.
		   	iTween.RotateAdd(menuItemRoot.gameObject,iTween.Hash("y",stopAngleIncrement*spinDirection,
						"isLocal",true,
						"time",spinTime,
						"delay",(double)0,
						"easeType",spinTweenType,
						"onComplete","SpinFinished",
						"onCompleteTarget",this.gameObject
						));
			spinning=true;
		}
	}
	
	/// <summary>
	/// iTween calls this on completion through onCompleteTarget; until then spinning stays true.
	/// </summary>
	public void SpinFinished()
	{
		spinning = false;
	}
	
	public void HighRollerChange()
	{
		// Only active items get the message, and this SendMessage requires a receiver, so each
		// item must handle OnHighRollerChange.
		foreach( GameObject g in menuItems)
		{
			Debug.Log ("Sending HighRollerChange to " + g.name);
			if(g.activeSelf){
				g.SendMessage("OnHighRollerChange");
			}
		}
	}
	
	public void DisableUserSpinning()
	{
		// With the hinge collider off, the hinge cannot be hit by input until EnableUserSpinning
		// turns it back on.
		hinge.collider.enabled = false;
	}
	
	public void EnableUserSpinning()
	{
		hinge.collider.enabled = true;
	}
}
