/*
 * Switches a grid and its scrollable panel between portrait and landscape settings. Start caches
 * the panel's starting position, subscribes to the layout manager's RaiseOnLayoutChanged event and
 * applies the current layout. Each layout change, and each re-enable after Start, applies the
 * matching cell size, arrangement, items per line, drag direction and clip range, then repositions
 * the grid. OnDestroy removes the listener.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class UIGridOrientation : MonoBehaviour 
{
    public float widthPortrait;
    public float heightPortrait;
    public float widthLandscape;
    public float heightLandscape;
    public UIGrid.Arrangement portraitView = UIGrid.Arrangement.Vertical;
    public UIGrid.Arrangement landscapeView;
    public int landscapeMaxPerLine = 3;
    public int portraitMaxPerLine = 3;
    public UIGrid grid;
    public UIDraggablePanel dragPanel;
    public UIPanel panel;
    public Vector3 dragScalePortrait = Vector3.up;
    public Vector3 dragScaleLandscape = Vector3.right;
    public Vector4 panelClipPosLandscape = Vector4.zero;
    public Vector4 panelClipPosPortait = Vector4.zero;
    /// <summary>
    /// Unity calls OnEnable before Start on the first enable, so this flag keeps OnEnable from
    /// applying a layout before initialLocalPos is cached.
    /// </summary>
    private bool initialized = false;
    private Vector3 initialLocalPos;

    private void Start()
    {
        initialLocalPos = panel.transform.localPosition;
        EventExtension.AddEventListener( this, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged );
        OnLayoutChange();
        initialized = true;
    }

    private void OnEnable()
    {
        if ( dragPanel != null && initialized )
            OnLayoutChange();
    }

    private void HandleOnLayoutChanged ( IEventObject obj )
    {
        OnLayoutChange();
    }

    private void OnLayoutChange()
    {
        if ( dragPanel != null )
            dragPanel.scale = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? dragScalePortrait : dragScaleLandscape;
        
        // Resetting the drag panel and restoring the cached position undo any scrolling, so each
        // new layout starts from the panel's original place.
        if ( dragPanel != null )
            dragPanel.ResetPosition();

        panel.transform.localPosition = initialLocalPos;
        
        if ( panel != null )
            panel.clipRange = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? panelClipPosPortait : panelClipPosLandscape;
        
        grid.maxPerLine = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? portraitMaxPerLine : landscapeMaxPerLine;
        grid.arrangement = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? portraitView : landscapeView;
        grid.cellWidth = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? widthPortrait : widthLandscape;
        grid.cellHeight = ( UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ) ? heightPortrait : heightLandscape;
        // Repositions immediately and also flags the grid to reposition again on its next update.
        grid.Reposition(false);
        grid.repositionNow = true;
    }

    private void OnDestroy()
    {
        // Skips removal outside play mode or when the layout manager is already gone.
        if ( Application.isPlaying && null != UISavedLayoutsManager.Instance )
            EventExtension.RemoveEventListener( this, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged );
    }
}
