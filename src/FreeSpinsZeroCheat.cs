/*
 * Outside the editor, disables the collider so clicks cannot reach it.
 */
using UnityEngine;

public class FreeSpinsZeroCheat : MonoBehaviour {

	void Start()
	{
		if(!Application.isEditor)
		{
			collider.enabled = false;
		}
	}
}
