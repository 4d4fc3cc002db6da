/*
 * Saves a Y rotation to PlayerPrefs under uniqueKey when OnLevelLoadingSoon arrives, and restores
 * it in Start. Awake registers for the notification and picks the source transform that Save
 * reads. Load always writes to this object's own transform.
 */
using UnityEngine;

public class SaveRotation : MonoBehaviour {
	public bool getRotationFromParent = false;
	Transform getRotationFrom;
	
	public bool saveYRotation = true;
	public bool loadYRotation = true;
	
	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
		
		if (getRotationFromParent) {
			getRotationFrom = this.transform.parent;
		} else {
			getRotationFrom = this.transform;
		}
	}
	
	void Start () {
		if (loadYRotation) {
			Load();
		}
	}
	
	void OnLevelLoadingSoon() {
		Save();
	}
	
	public string uniqueKey = "myRotation";
	
	void Save() {
		float yRot = 0.0f;
		if (getRotationFromParent) {
			// With the parent as source, both local Y angles are summed. For example, 30 + 45
			// stores 75, and Load then applies it to this object alone.
			yRot = getRotationFrom.localRotation.eulerAngles.y + this.transform.localRotation.eulerAngles.y;
		} else {
			yRot = getRotationFrom.localRotation.eulerAngles.y;
		}
		PlayerPrefs.SetFloat(uniqueKey, yRot);
	}
	
	void Load() {
		// On first run there is no key yet, so the rotation is left as is.
		if (PlayerPrefs.HasKey(uniqueKey))
		{
			float alpha = PlayerPrefs.GetFloat(uniqueKey, 0.0f);
			this.transform.localRotation = Quaternion.Euler(this.transform.localRotation.eulerAngles.x,
					alpha, this.transform.localRotation.eulerAngles.z);
		}
	}
}
