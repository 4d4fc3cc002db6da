using UnityEngine;

/// <summary>
/// Activates the target when EnableTarget is called, at once or after delay seconds when delay is
/// positive.
/// </summary>
public class EnableWhenTold : MonoBehaviour{

	public GameObject target;
	public float delay;

	public void EnableTarget(){
		if(delay > 0f){
			Invoke("Activate", delay);
		}else{
			Activate();
		}
	}

	private void Activate(){
		Debug.LogError("WORKING");
		NGUITools.SetActive(target, true);
	}

}
