/*
 * A MonoBehaviour whose Awake and OnEnable hooks run but perform no work.
 */
using UnityEngine;

public class HideInKindleIOS : MonoBehaviour
{
	void Awake()
	{
	}

	void OnEnable()
	{
	}

}
