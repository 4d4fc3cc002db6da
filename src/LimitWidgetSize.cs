/*
 * Shrinks a widget's transform uniformly on x and y so it fits inside sizeLimits; it never
 * enlarges it, and it leaves z as it is. It runs in edit mode from Start and from OnValidate.
 * While limitAlways is set, it also runs in Update whenever the transform reports a change.
 */
using UnityEngine;

[ExecuteInEditMode()]
[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("SuperLuckyCasino/UI/Limit Widget Size (UISprite, UITexture, UILabel)")]
public class LimitWidgetSize : MonoBehaviour {
	public Vector2 sizeLimits = new Vector2(200, 200);
	[Tooltip("Limit the sprite, on start  (Run once)")]
	public bool limitOnStart = true;
	[Tooltip("Limit the sprite, any time it changes (Run on transform.hasChanged)")]
	public bool limitAlways = false;

	[Tooltip("For testing, in editor")]
	public bool limitNow = false;

	private UIWidget _widget;

	// Use this for initialization
	void Start () {
        LimitWidget();
	}

	/// <summary>
	/// Caches the UIWidget from this same GameObject, so widget.transform is this transform.
	/// </summary>
	private UIWidget widget
	{
		get
		{
			if(!_widget)
			{
				_widget = GetComponent<UIWidget>();
			}

			return _widget;
		}
	}


	void LimitWidget()
	{
		if(widget == null) return;

		float overX = widget.transform.localScale.x - sizeLimits.x;
		float overY = widget.transform.localScale.y - sizeLimits.y;
		
		if(overX > 0 || overY > 0)
		{
			float ratio;
			// The axis that overshoots more sets the ratio. For example, scale (400,300) with
			// limits (200,200) gives overX 200 and overY 100, so the ratio is 0.5 and the result
			// is (200,150).
			if(overX > overY)
			{
				ratio = sizeLimits.x / widget.transform.localScale.x;
				transform.localScale = new Vector3(transform.localScale.x * ratio, transform.localScale.y * ratio, transform.localScale.z);
			}
			else
			{
				ratio = sizeLimits.y / widget.transform.localScale.y;
				transform.localScale = new Vector3(transform.localScale.x * ratio, transform.localScale.y * ratio, transform.localScale.z);
			}
		}
	}

    void Update()
    {
       if(limitAlways)
       {
           if(transform.hasChanged)
           {
               LimitWidget();
           }
       }
   }
   	
	void OnValidate()
	{
		if(limitAlways)
		{
			LimitWidget();
		}
	}
	
}
