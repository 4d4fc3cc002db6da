/*
 * Debug trigger on an NGUI widget. It adds up drag movement between press and release, and when
 * the movement along the configured direction reaches minimumDragMagnitude, it opens a debug
 * feature or sends a message to eventReceiver. Start deactivates the object unless
 * AllowedDevices.CompanyDevice() returns true.
 */
using UnityEngine;

public class DebugGameSwipeGesture : MonoBehaviour 
{
	#region Config vars
	[Header("Activate debug feature:")]
	public DebugFeatures debugFeature;
	public GameObject eventReceiver;
	[Header("or")]
	public string sendEvent = string.Empty;
	
	public float minimumDragMagnitude = 16.0f;
	public SwipeDirection activateOnSwipeDirection = SwipeDirection.Right;
	#endregion
	
	#region Member vars
	private bool showDebug = false;
	
	public GameObject debugObject;
	
	private Vector2 draggedAmountSincePressed = Vector2.zero;
	#endregion
	
	#region Enums
	public enum DebugFeatures { None, TweakCheatPanel, LevelSelector, LanguageSelector };
	public enum SwipeDirection { Left, Right, Up, Down };
	#endregion
	public void Start()
	{
		if (!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}
	public void OnPress(bool isPressed)
	{
		if (isPressed)
			draggedAmountSincePressed = Vector2.zero;
		else
			OnRelease();
	}
	
	public void OnDrag(Vector2 delta)
	{
		draggedAmountSincePressed += delta;
	}
	
	public void OnRelease()
	{
		// Only the signed component along the chosen direction counts. With Right, a drag of (20,
		// -50) gives 20 and passes the default 16; the same drag with Left gives -20 and does
		// nothing.
		if (GetGestureDragAmount() < minimumDragMagnitude)
			return;
		
		if(debugObject)
		{
			NGUITools.SetActive(debugObject, true);
		}
		
		// call a static method on a class
		if (debugFeature != DebugFeatures.None)
		{
			// A chosen debugFeature takes priority, and sendEvent is used only when debugFeature
			// is None. debugObject is activated in either case.
			if (debugFeature == DebugFeatures.TweakCheatPanel)
			{
				DebugTweakPanel.Instance.ShowDebugTweakPanel( true );
				DebugTweakPanel.Instance.CenterWindowPosition();
			}
			else if (debugFeature == DebugFeatures.LevelSelector)
			{
				DebugTweakPanel.Instance.ShowLevelSelector( true );
			}
		}
		else
		{
			if (eventReceiver != null && !string.IsNullOrEmpty(sendEvent))
			{
				eventReceiver.SendMessage(sendEvent);
			}
		}
	}
	
	private float GetGestureDragAmount()
	{
		float dragAmount = 0;
		switch (activateOnSwipeDirection) {
			case SwipeDirection.Left:
				dragAmount = -draggedAmountSincePressed.x;
				break;
			case SwipeDirection.Right:
				dragAmount = draggedAmountSincePressed.x;
				break;
			case SwipeDirection.Down:
				dragAmount = -draggedAmountSincePressed.y;
				break;
			case SwipeDirection.Up:
				dragAmount = draggedAmountSincePressed.y;
				break;
		}
		return dragAmount;
	}
}
