/*
 * Sets this object's UISprite name to a machine name, so the sprite shown is the one named exactly
 * after the machine. Awake can do this for the current level.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SetUISpriteToMachineLogo : MonoBehaviour {
	public bool setToCurrentMachineOnAwake = false;
	private UISprite sprite;
	
	void Awake () {
		this.sprite = this.gameObject.GetComponent<UISprite>();
		if (!setToCurrentMachineOnAwake) {
			return;
		}
		
		if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.levelName != string.Empty) {
			this.SetLogoToMachine(LevelManager.CurrentLevel.levelName);
		}
	}
	
	public void SetLogoToMachine(string machineName) {
		// The sprite is fetched again in case Awake hasn't cached it yet.
		if (!this.sprite) {
			this.sprite = this.gameObject.GetComponent<UISprite>();
		}
		
		this.sprite.spriteName = machineName;
	}	
}
