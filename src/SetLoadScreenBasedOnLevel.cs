/*
 * In Start, if the current level names a load-screen set, loads that texture from the level's
 * bundle into this object's UITexture. If nothing loads, it logs the set name.
 */
using UnityEngine;

public class SetLoadScreenBasedOnLevel : MonoBehaviour {
	public void Start () {
		if (LevelManager.CurrentLevel.loadScreenSetName != string.Empty) {
			string machineName = LevelManager.CurrentLevel.loadScreenSetName;
			UITexture tex = this.gameObject.GetComponent<UITexture>();
			if (tex != null) {
				Texture mainTexture = LevelAtlasLoader.Instance.LoadTextureFromBundle(LevelManager.currentLevelName, machineName, LevelManager.CurrentLevel.downloadOnly);
				if (mainTexture != null) {
					tex.mainTexture = mainTexture;
				} else {
					Debug.Log(LevelManager.CurrentLevel.loadScreenSetName + " was not loaded");
				}
			}
		}
	}
}
