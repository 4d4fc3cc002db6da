/*
 * Lays the machine buttons out in a horizontal row under menuItemRoot, one per level, each
 * xDistApart apart and wired to its level. CreateItems must run once before Update acts. Update
 * then keeps active only the items right of hideAtX in world space. Once the delayed call has set
 * the shared static flag, it also forwards ShowTotalWinnings to them. Swipes call Scroll, which
 * either rotates the hinge object about Y or rotates menuItemRoot, and spinning stays true until
 * iTween calls SpinFinished.
 */
using UnityEngine;

public class MenuFlat : MonoBehaviour
{
	private LevelManager levelManager;

	public int stopPosition;
	public float xDistApart = 600f;
	public float menuItemScale = 5f;
	private GameObject[] menuItems;
	public GameObject menuItemPrefab;
	public Transform menuItemRoot;
	[Tooltip("(Optional) Used to add additional GameIcons on top or behind, for example a glow effect")]
	public GameObject menuItemPrefabAdditional;
	[System.NonSerialized]
	public bool spinning;
	private float stops;
	private float stopAngleIncrement;
	private float angle; //the spin angle
	private float nextStopAngle;//the position in the circle
	public iTween.EaseType spinTweenType;
	public HingeJoint hinge;
	public float hideAtX = -800f;

	
	/// <summary>
	/// Static and separate from the carousel's flag; every row shares it.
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
		// One slot per level; unlike the carousel, there is no doubling.
		menuItems = new GameObject[levelManager.levels.Length];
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
		// Waits for CreateItems, since the loop below reads every slot.
		if(hinge && created)
		{
			// lastRotation tracks the quaternion's y component; a change in it, or a moved hinge,
			// triggers a visibility pass.
			if(hinge.transform.hasChanged || transform.localRotation.y != lastRotation)
			{
				lastRotation = transform.localRotation.y;
				for(int i=0;i<menuItems.Length;i++)
				{
					// Items whose world X is greater than hideAtX (default -800) are activated;
					// those further left are deactivated.
					if(menuItems[i].transform.position.x > hideAtX)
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
		// Runs once only; later calls return at once.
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
			ReplaceItem(i,menuItems[i]);
		}
		// Four seconds later the static flag is set, and the next visibility pass forwards
		// ShowTotalWinnings.
		Invoke("ShowTotalWinnings",4f);
	}

	public void ReplaceItem(int stopNumber, GameObject newItem)
	{
		int itStopNumber = stopNumber;
		
		// Whatever is stored in the slot is destroyed, so the slot ends up with a fresh prefab
		// instance rather than newItem.
		menuItems[itStopNumber] = newItem;
		if (menuItems != null && menuItems[itStopNumber] != null)
			NGUITools.Destroy(menuItems[itStopNumber]);
		
		menuItems[itStopNumber] = NGUITools.AddChild(menuItemRoot.gameObject, menuItemPrefab);
		// Local X grows with the slot: with xDistApart 600, slot 2 sits at 1200.
		menuItems[itStopNumber].transform.localPosition = new Vector3(itStopNumber*xDistApart,0,0);
		menuItems[itStopNumber].name = "s" + itStopNumber; 
		
		ButtonLevelLoader buttonLevelLoader = (ButtonLevelLoader)menuItems[itStopNumber].GetComponent(typeof(ButtonLevelLoader));
		// With one slot per level, the modulo always equals the slot here.
		buttonLevelLoader.Setup(levelManager.levels[itStopNumber%levelManager.levels.Length],itStopNumber % levelManager.levels.Length);
	}
	
	public void ScrollRight()
	{
	}
	
	public void ScrollLeft()
	{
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
			float totalAngle = stopAngleIncrement*spinDirection;
			if(hinge.gameObject.transform.localRotation.eulerAngles.y + totalAngle < hinge.limits.min)
			{
				totalAngle = hinge.limits.min- hinge.gameObject.transform.localRotation.eulerAngles.y;
			}
			else if(hinge.gameObject.transform.localRotation.eulerAngles.y + totalAngle > hinge.limits.max)
			{
				totalAngle = hinge.limits.max- hinge.gameObject.transform.localRotation.eulerAngles.y;
			}
			
			// With limits set, this rotates the hinge object about its local Y by the clamped
			// angle over spinTime.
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
		   	// Without limits, menuItemRoot is turned about Y by whole stops, as in the carousel.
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
	/// iTween's completion callback; it clears spinning.
	/// </summary>
	public void SpinFinished()
	{
		spinning = false;
	}
	
	public void HighRollerChange()
	{
		// Only active items get the message, and this SendMessage requires a receiver on each of
		// them.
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
		// The hinge collider stays off until EnableUserSpinning turns it back on.
		hinge.collider.enabled = false;
	}
	
	public void EnableUserSpinning()
	{
		hinge.collider.enabled = true;
	}
}
