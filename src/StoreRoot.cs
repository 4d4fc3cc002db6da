/*
 * Persistent singleton root of the store. A duplicate instance destroys its own object, and the
 * surviving instance is kept across scene loads.
 */
using UnityEngine;

public class StoreRoot : MonoSingletonInstantiateFromResources<StoreRoot> {

	// Use this for initialization
	void Awake () {
		if (MonoSingletonInstantiateFromResources<StoreRoot>.Instance != null && MonoSingletonInstantiateFromResources<StoreRoot>.Instance.GetInstanceID() != this.GetInstanceID())
		{
			NGUITools.Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
	}
}
