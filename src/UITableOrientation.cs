/*
 * Sets the UITable's column count for portrait or landscape and repositions the table, once on
 * Start and again on each layout-changed event from the manager.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class UITableOrientation : MonoBehaviour {

    public int landscapeColumns;
    public int portraitColumns;
    public UITable table;

	void Start () {
        // A manager instance must exist at Start, because the listener is attached to its game
        // object.
        this.AddEventListener(UISavedLayoutsManager.OnLayoutChangedEvent, UISavedLayoutsManager.Instance.gameObject, OnLayoutChange, EventExtension.Priority.Immediate);
        // Applies the current layout right away; the handler ignores its argument, so null is
        // fine.
        OnLayoutChange(null);
	}

    private void OnLayoutChange(IEventObject obj)
    {
        table.columns = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? portraitColumns : landscapeColumns;
        table.Reposition();
    }

    private void OnDestroy() {
        if (Application.isPlaying && null != UISavedLayoutsManager.Instance) {
            this.RemoveEventListener(UISavedLayoutsManager.OnLayoutChangedEvent, UISavedLayoutsManager.Instance.gameObject, OnLayoutChange);
        }
    }
}
