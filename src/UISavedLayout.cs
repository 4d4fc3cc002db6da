/*
 * Base component that reapplies per-layout settings whenever the layout changes. On every enable,
 * and on each layout-changed event dispatched from the manager's game object, it calls Reposition
 * with the manager's static current layout; subclasses override Reposition. When no manager
 * exists, the component removes itself outside the editor.
 */
using UnityEngine;
using Com.EpixCode.Util.Events.EpixEvents;
using Com.EpixCode.Util.Events;

/// <summary>
/// This is a base class for setting up layouts....
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/Internal/UI Saved Layout (Base Class)")]
public class UISavedLayout : MonoBehaviour
{
	/// <summary>
	/// Only the first enable checks for a missing manager.
	/// </summary>
	bool firstEnable = true;
	
	protected virtual void Awake()
	{
		if (UISavedLayoutsManager.Instance == null)
		{
			if (!Application.isEditor)
				Destroy(this);
		}
		else
		{
			if (Application.isPlaying)
			{
				// The listener is registered only in play mode. In edit mode, the manager calls
				// OnLayoutChanged directly instead.
				this.AddEventListener(UISavedLayoutsManager.OnLayoutChangedEvent, UISavedLayoutsManager.Instance.gameObject, this.HandleOnLayoutChanged, EventExtension.Priority.Immediate);
			}
		}
	}
	
	void HandleOnLayoutChanged (IEventObject obj)
	{
		OnLayoutChanged();
	}
	
	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
		if (firstEnable){
			if (UISavedLayoutsManager.Instance==null&&!Application.isEditor){
				// Destroy from Awake takes effect only at the end of the frame, so OnEnable still
				// runs. Removing the component immediately and returning keeps Reposition from
				// running without a manager.
				DestroyImmediate(this);
				return;
			}
			OnLayoutChanged();
			firstEnable = false;
									
		}else{
			OnLayoutChanged();
		}
	}
	
	public virtual void OnLayoutChanged()
	{
		Reposition(UISavedLayoutsManager.currentLayoutType);
	}
	
	protected virtual void Reposition(UISavedLayoutType layout)
	{
		// Derived class's override this method to reposition things.
	}
	
	protected virtual void OnDestroy() {
		if (Application.isPlaying && null != UISavedLayoutsManager.Instance) {
			// Mirrors the condition under which the listener was added in Awake.
			this.RemoveEventListener(UISavedLayoutsManager.OnLayoutChangedEvent, UISavedLayoutsManager.Instance.gameObject, this.HandleOnLayoutChanged);
		}
	}
}
