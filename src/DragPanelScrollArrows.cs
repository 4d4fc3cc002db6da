/*
 * Shows or hides left and right store scroll arrows, each frame, depending on whether the first
 * and last items run past the screen edges. The arrows move the draggable panel by scrollAmount
 * and snap it to a multiple of that step. showLeft and showRight act only on a change, so tweens
 * play once per transition. A level-loading notification hides both arrows.
 */
using UnityEngine;

public class DragPanelScrollArrows : MonoBehaviour 
{
	
	public UIDraggablePanel draggablePanel;
	public Camera cam;

	public UIButton leftButton;
	public UIButton rightButton;
	
	public UITweener left;
	public UITweener right;

	// either/or
	public UISprite firstItem;
	public UISprite lastItem;

	public UITexture firstItemTexture;
	public UITexture lastItemTexture;
	
	public int scrollAmount = 500;
	public float momentumAmount = 64;
	
	/// <summary>
	/// Both start true, so Init's showLeft(false) counts as a change and takes effect.
	/// </summary>
	private bool showingLeft = true;
	private bool showingRight = true;

	public float startingXOffset;
	
	public UICenterOnChild centerOnChild;
	
	public void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}

	public void Start () {
		// begin centered
		Invoke("Init", 0.01f);
	}
	
	public void Init() {
		showLeft(false);
		showRight(true);
		centerOnChild.Recenter();
	}

	public void Update()
	{
		Vector3 screenPos = new Vector3();
		Vector3 screenPos2 = new Vector3();

		Vector3 widthV3;

		// get sprite based
		if(firstItem) {
			// Half the first item's world X scale marks each item's edge. The last item uses the
			// first item's width.
			widthV3 = new Vector3(firstItem.transform.lossyScale.x, 0, 0);
			screenPos = cam.WorldToScreenPoint(firstItem.transform.position - widthV3/2);
			screenPos2 = cam.WorldToScreenPoint(lastItem.transform.position + widthV3/2);
		} else if(firstItemTexture) {
		}

		// When firstItem is unset both points stay at zero, which shows the left arrow and hides
		// the right.
		if(screenPos.x <= 0)
		{
			showLeft(true);
		}
		else
		{
			showLeft(false);
		}
		
		if(screenPos2.x >= Screen.width)
		{
			showRight(true);
		}
		else
		{
			showRight(false);
		}
	}

	public void showLeft(bool state)
	{
		if(showingLeft != state)
		{
			showingLeft = state;
			leftButton.isEnabled = state;
			if(left)
				left.Play(state);
		}
	}
		
	public void showRight(bool state)
	{
		if(showingRight != state)
		{
			showingRight = state;
			rightButton.isEnabled = state;
			if(right)
				right.Play(state);
		}
	}

	public void HideArrows()
	{
		NGUITools.SetActive(leftButton.gameObject, false);
		NGUITools.SetActive(rightButton.gameObject, false);
	}

	public void ScrollLeft() {
		float newDest = GetNearest(draggablePanel.transform.localPosition.x - startingXOffset + scrollAmount, scrollAmount) + startingXOffset;
		SpringPanel.Begin(draggablePanel.gameObject, 
		                  new Vector3(newDest, draggablePanel.transform.localPosition.y, 0), 
		                  momentumAmount);
	}
	
	public void ScrollRight() {
		float newDest = GetNearest(draggablePanel.transform.localPosition.x - startingXOffset - scrollAmount, scrollAmount) + startingXOffset;
		SpringPanel.Begin(draggablePanel.gameObject, 
		                  new Vector3(newDest, draggablePanel.transform.localPosition.y, 0), 
		                  momentumAmount);
	}
	
	/// <summary>
	/// C# % keeps the dividend's sign, so this rounds toward zero, e.g. 1250 → 1000 and −1250 →
	/// −1000 for a step of 500.
	/// </summary>
	public float GetNearest(float num, float nearest) {
		float rmdr = num%nearest;
		return num - rmdr;
	}
	
	private void OnLevelLoadingSoon() {
		HideArrows();
	}

}
