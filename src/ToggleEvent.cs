/*
 * A click calls ActivateAction on both MoveToPosition objects, disables the button and flips
 * direction. Losing selection after an odd number of clicks calls ChangeWhenEnded on both, then
 * toggles back.
 */
using UnityEngine;

public class ToggleEvent : MonoBehaviour {
    public Collider buttonCollider;
    public MoveToPosition object1;
    public MoveToPosition object2;

    private AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;

    // Use this for initialization
    void Start () {
	
	}

    void OnClick()
    {
        // Without both targets nothing happens, not even the direction flip.
        if(object1 != null && object2 != null)
        {
			object1.ActivateAction();
			object2.ActivateAction();
			buttonCollider.enabled = false;
			direction = (direction == AnimationOrTween.Direction.Forward)  ? AnimationOrTween.Direction.Reverse :
							AnimationOrTween.Direction.Forward;
        }
    }
    
    void OnSelect(bool isSelected)
    {
        if (enabled && direction == AnimationOrTween.Direction.Reverse && !isSelected)
        {
			 object1.ChangeWhenEnded();
			 object2.ChangeWhenEnded();
			 OnClick();
        }

	}
}
