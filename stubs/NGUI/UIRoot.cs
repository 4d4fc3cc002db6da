// Part of the small working replacement for NGUI 2.x: the root of a UI hierarchy; it keeps its scaling settings and
// broadcasts messages (such as OnLocalize) to everything under the roots.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight { get { return scalingStyle == Scaling.PixelPerfect ? Mathf.Clamp(Screen.height, minimumHeight, maximumHeight) : manualHeight; } }

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}
