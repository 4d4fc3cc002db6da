/*
 * Fades a carousel item's widgets toward black and shifts their depth by the item's horizontal
 * offset from its parent, recomputed every physics step. Start finds a UICarousel below the scene
 * root and records each target's depth and colour. CalculateRotation turns the offset into a value
 * that SetTransparency applies.
 */
using UnityEngine;

public class UICarouselItemAdditiveFade : MonoBehaviour {
	public UICarousel carousel;
	public UIWidget[] targets;
    public float transparency = 1f;
	public float focus;

    private int[] depths;
    private int[] minDepth;
    private int[] maxDepth;
    private Color[] colors;
	private bool carouselFound;

	// Use this for initialization
	void Start () {
		// A carousel found here replaces the assigned one; otherwise the assigned one stays.
		GetCarouselInTransform(transform.root);
        if (targets.Length > 0) {
            depths = new int[targets.Length];
            minDepth = new int[targets.Length];
            maxDepth = new int[targets.Length];
            colors = new Color[targets.Length];
            for (int i = 0; i < depths.Length; i++) {
                int depth = targets[i].depth;
                depths[i] = depth;
                // A band of two depth steps on either side of the original, chosen in
                // SetTransparency.
                minDepth[i] = depth - 2;
                maxDepth[i] = depth + 2;
                colors[i] = targets[i].color;
            }
        }

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		CalculateRotation();
	}
	
	void CalculateRotation() {
		
		if(targets.Length == 0){
			Debug.LogWarning("UICarouselItemAlpha.targets array is empty. This couldnt the component is not being used. Please remove it. Thanks, Melnovel.");
			return;
		}
		
		float radius = carousel.radius;
		float sinX = this.transform.parent.position.x - this.transform.position.x;
		
		// With transparency 1, radius 2, focus 0 and an offset of 1, this gives 1 - 0.5 = 0.5
		// (original depth); an offset of 0 gives 1 (front). A larger focus shrinks the divisor, so
		// the value falls faster with offset.
		float distance = this.transparency - Mathf.Abs(sinX / (radius - this.focus) );
		this.SetTransparency(distance);
	}
	
	void SetTransparency(float value){

        for (int i = 0; i < targets.Length; i++) {
            // Color.Lerp clamps value to 0..1, so negative values stay black and values above 1
            // keep the original colour.
            targets[i].color = Color.Lerp(Color.black, colors[i], value);

            // 0.75 and up moves the widget to depth + 2, 0.25 to below 0.75 keeps its depth, and
            // anything lower drops it to depth - 2.
            if (value >= 0.75f) {
                targets[i].depth = maxDepth[i];
            }
            else if (value < 0.75f && value >= 0.25f) {
                targets[i].depth = depths[i];
            }
            else {
                targets[i].depth = minDepth[i];
            }
        }
	}
	
	/// <summary>
	/// Depth-first search in which the first match wins; carouselFound stops the remaining loops
	/// once any branch finds a carousel.
	/// </summary>
	void GetCarouselInTransform(Transform t){
		UICarousel c = t.GetComponent<UICarousel>();
		if( c == null){
			foreach(Transform child in t){
				GetCarouselInTransform(child);
				if (carouselFound) return;
			}
		}
		else {
			carousel = c;
			carouselFound = true;
			return;
		}
	}
}
