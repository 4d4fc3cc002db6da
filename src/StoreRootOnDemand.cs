/*
 * Self-generating singleton that, in Awake, instantiates the prefabs/StoreRoot resource as its
 * child and marks both objects to survive scene loads.
 */
using UnityEngine;

public class StoreRootOnDemand : MonoSingletonSelfGenerating<StoreRootOnDemand> {
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		
		Object prefab = Resources.Load("prefabs/StoreRoot");
		GameObject realInstance = GameObject.Instantiate (prefab) as GameObject;
		realInstance.name = "Store (instanced)";
		realInstance.transform.parent = transform;
		
		// set persistence
		DontDestroyOnLoad(realInstance);
	}
}
