/*
 * Keeps at most one effect instance as a child of effectPos and respawns it on the frame after the
 * flag is cleared.
 */
using UnityEngine;

public class MakeEffect : MonoBehaviour {

	public Transform effectPos;
	public GameObject effectPrefab;
	GameObject previousEffect;
	public bool reset;


	// Use this for initialization
	public void Start () {
	
	}

	public void Update () {
		// The reset flag starts out false, so the first Update spawns an effect. After
		// DestroyEffect clears the flag, the next Update spawns a new one.
		if(reset == false){
			Reset();
		}
	}

	public void Reset () {
		reset = true;
		if (previousEffect){
			NGUITools.Destroy(previousEffect);
		}
		// The previous instance is destroyed first, so only one copy exists at a time.
		previousEffect = NGUITools.AddChild(effectPos.gameObject, effectPrefab);
	}
	
	public void DestroyEffect () {
		print("destroy effect");
		reset = false;
		if (previousEffect){
			NGUITools.Destroy(previousEffect);
		}
	}
}
