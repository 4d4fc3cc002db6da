// Part of the small working replacement for NGUI 2.x: the event camera. Nothing is ray-cast; the host clicks an
// object with Click(go), which sends OnPress(true), OnPress(false) and OnClick to it as a touch would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static GameObject hoveredObject;
	static GameObject mSelected;

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			if (mSelected != null) Notify(mSelected, "OnSelect", false);
			mSelected = value;
			if (mSelected != null) Notify(mSelected, "OnSelect", true);
		}
	}

	/// <summary>Sends funcName to every script on go, as NGUI does for its events.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>True when a touch could reach go: it is active and its collider, if it has one, is enabled
	/// (a disabled button's collider stops the touch as NGUI's ray-cast would).</summary>
	public static bool IsClickable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}

	/// <summary>Presses and releases go as one tap: OnPress(true), OnPress(false), then OnClick. False when the
	/// object cannot be touched.</summary>
	public static bool Click(GameObject go)
	{
		if (!IsClickable(go)) return false;
		RaycastHit hit = new RaycastHit();
		hit.point = go.transform.position;
		hit.collider = go.GetComponent<Collider>();
		lastHit = hit;
		Camera cam = currentCamera != null ? currentCamera : Camera.main;
		if (cam != null) lastTouchPosition = cam.WorldToScreenPoint(go.transform.position);
		hoveredObject = go;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		if (go != null && go.activeInHierarchy) Notify(go, "OnClick", null);
		return true;
	}
}
