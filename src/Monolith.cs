/*
 * Keeps one persistent copy: a copy that is not Instance destroys its game object, and
 * DontDestroyOnLoad keeps the object across scene loads.
 */
using UnityEngine;

public class Monolith : MonoSingletonInstantiateFromResources<Monolith> {
	
	void Awake()
	{
		if(Instance != null)
		{
			if(Instance.GetInstanceID()!=this.GetInstanceID())
			{
				NGUITools.Destroy(gameObject);
			}
		}
		DontDestroyOnLoad(gameObject);
	}
}
