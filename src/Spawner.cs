/*
 * Ticking spawnNow spawns one prefab copy under parent at the next Update, places it at path[0]
 * and has its FlyToTarget fly the whole path.
 */
using UnityEngine;

public class Spawner : MonoBehaviour 
{
	public FlyToTarget prefab;
	public Transform parent;
	
	public Vector3[] path;
	public bool spawnNow;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(spawnNow)
		{
			Spawn();
			spawnNow = false;
		}
	}
	
	void Spawn()
	{
			GameObject go = NGUITools.AddChild(parent.gameObject, prefab.gameObject);
			go.transform.position = path[0];
			FlyToTarget ftt = go.GetComponent<FlyToTarget>();
			ftt.Fly(path);
	}
}
