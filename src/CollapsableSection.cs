/*
 * Tracks a collapsed flag taken from whether toggleActive is active and flips it on header clicks.
 * When the section opens, it springs the enclosing draggable panel toward the contents table.
 * Children are added to or cleared from that table.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CollapsableSection : MonoBehaviour {
	bool lastCollapsed = false;
	bool awakeFinished = false;
	public bool collapsed = true;
	public bool containsDragPanel = true;
	public TweenRotation toggleStateIndicator;
	public Transform toggleActive;
	public UITable contentsTable;
	public Collider headerToggle;
	
    Vector3 rotationWhenOpen = new Vector3 (0, 0, 0);
    Vector3 rotationWhenClosed = new Vector3 (180, 0, 0);
    float springStrength = 1.25f;
   	bool halfOffset = true;
	
	UIDraggablePanel _draggablePanel;
	
	void Awake(){
		// The initial state comes from the scene rather than the serialized collapsed field.
		collapsed = !toggleActive.gameObject.activeSelf;
		lastCollapsed = collapsed;
		UIEventListener.Get (headerToggle.gameObject).onClick += OnToggle;
		awakeFinished = true;
	}
	
	public GameObject AddChildToContents (GameObject prefab)
	{
		GameObject addedGo = NGUITools.AddChild (contentsTable.gameObject, prefab);
		return addedGo;
	}
	

	public void ClearContent ()
	{
		// childCount is read again on every pass, so the loop ends only once each destroyed child
		// has left the hierarchy.
		while (contentsTable.gameObject.transform.childCount > 0) {
			NGUITools.Destroy (contentsTable.gameObject.transform.GetChild (0).gameObject);
		}		
	}
	
	void OnToggle (GameObject sender)
	{
		collapsed = !collapsed;
		// Only opening recenters; collapsing leaves the panel where it is.
		if (!collapsed) {
			RecenterOnGameObject (contentsTable.gameObject, true);
		}
	}
	
	/// <summary>
	/// The panel is found lazily in the parents; if there is none, the component disables itself
	/// and returns null.
	/// </summary>
	UIDraggablePanel draggablePanel
    {
        get
        {
            if (_draggablePanel == null)
            {
                _draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
                if (_draggablePanel == null)
                {
                    Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                    enabled = false;

                    return null;
                }
            }
            return _draggablePanel;
        }
    }
	public void RecenterOnGameObject (GameObject target, bool onlySpringDown = false)
    {
		if (!containsDragPanel) {
			return;		
		}
		
		// Adding this to the y delta makes the spring target 160 units higher than plain centering
		// on the target.
		float lVerticalOffset = -160;
        Vector4 cr = draggablePanel.panel.clipRange;
        Transform cachedTransform = draggablePanel.panel.cachedTransform;

        Vector3 cp = cachedTransform.localPosition;
        cp.x += cr.x;
        cp.y += cr.y;

        cp = (halfOffset) ? cachedTransform.parent.TransformPoint(cp) / 2 : cachedTransform.parent.TransformPoint(cp);

        Vector3 co = cp - draggablePanel.currentMomentum * (draggablePanel.momentumAmount * 0.1f);

        // Clearing the momentum stops leftover drag motion from fighting the spring.
        draggablePanel.currentMomentum = Vector3.zero;

        float ls = float.MaxValue;
        Transform ct = transform;

        if (target != null)
        {
            Vector3 localVector = cachedTransform.InverseTransformPoint(target.transform.position);
            Vector3 localCenter = cachedTransform.InverseTransformPoint(cp);
            Vector3 offset = localVector - localCenter;
            // Axes the panel cannot scroll, those with scale 0, get no movement.
            if (draggablePanel.scale.x == 0f)
            {
                offset.x = 0f;
            }
            if (draggablePanel.scale.y == 0f)
            {
                offset.y = 0f;
            }
            if (draggablePanel.scale.z == 0f)
            {
                offset.z = 0f;
            }
			if (onlySpringDown) {
				// When springing only downward, a target more than 80 units above the center point
				// leaves the panel in place.
				if (offset.y > 80){
					return;				
				}
			}
			offset = new Vector3(offset.x, offset.y + lVerticalOffset, offset.z);
			// The panel moves by the negative of the target's offset, so the target lands near the
			// computed center point.
			SpringPanel.Begin(draggablePanel.gameObject, cachedTransform.localPosition - offset, this.springStrength);
        }
    }
}
