/*
 * During awake, anchors this object to the top side of the widget on the object tagged BottomBar,
 * then runs the base awake.
 */
using UnityEngine;

public class AnchorToFrameBottom : AnchorMod {
    protected override void OnAwake() {
        GameObject bottomBarObject = GameObject.FindGameObjectWithTag("BottomBar");

        if (null == bottomBarObject) {
            Debug.LogWarning("Did not find bottom bar with tag BottomBar.");
            // If the tagged bar or its widget is missing, base.OnAwake is never reached.
            return;
        }

        UIWidget widget = bottomBarObject.GetComponent<UIWidget>();

        if (null == widget) {
            Debug.LogWarning("Found tagged bottom bar object, but did not find widget on it.");
            return;
        }

        Anchor.widgetContainer = widget;
        Anchor.side = UIAnchor.Side.Top;

        base.OnAwake();
    }

    protected override void OnAnchor() {
        base.OnAnchor();
    }

}
