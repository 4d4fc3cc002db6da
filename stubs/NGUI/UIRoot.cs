// Part of the small working replacement for NGUI 2.x: the root of a UI hierarchy; it keeps its scaling settings and
// broadcasts messages (such as OnLocalize) to everything under the roots.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}
