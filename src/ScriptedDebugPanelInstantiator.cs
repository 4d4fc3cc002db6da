/*
 * On allowed devices only, waits two seconds and then adds the scripted debug panel prefab from
 * Resources as a child. The load time and the hide flag are static, so LoadInstantly and DontShow
 * affect every instance and any load still waiting.
 */
using UnityEngine;
using System.Collections;
using com.ether.extension;

public class ScriptedDebugPanelInstantiator : MonoBehaviour
{
	static float loadAtTime = 0.0f;
	private static bool dontShow = false;
	void Start()
	{
		loadAtTime = 0.0f;
		if( !AllowedDevices.CompanyDevice() || dontShow )
		{
			Destroy(gameObject);
			return;
		}
		StartCoroutine(Load(2.0f));
	}
	
	IEnumerator Load(float delayTime)
	{
		loadAtTime = Time.time + delayTime;
		// The load keeps waiting while dontShow is set and continues once it is cleared.
		while(Time.time < loadAtTime || dontShow)
			yield return null;

		GameObject tweakPanelPrefab = Resources.Load("Prefabs/DebugTweakPanel/Scripted/ScriptedDebugPanel", typeof(GameObject)) as GameObject;

		if(!tweakPanelPrefab)
		{
			Debug.LogError("ScriptedDebugPanel could not be found. Unity free is untested", gameObject);
			yield break;
		}

		GameObject go = NGUITools.AddChild(gameObject, tweakPanelPrefab);
	}
	
	public static void LoadInstantly()
	{
		loadAtTime = 0.0f;
	}

	public void DontShow(bool state)
	{
		dontShow = state;

		if( state )
		{
			this.transform.DestroyChildren();
		}
	}
}
