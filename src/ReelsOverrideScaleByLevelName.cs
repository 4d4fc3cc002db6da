/*
 * Looks up a reel scale factor for the current level by matching level names case-insensitively
 * against the inspector list. The first matching entry wins.
 */
using UnityEngine;

[RequireComponent(typeof(ReelsManager))]
public class ReelsOverrideScaleByLevelName : MonoBehaviour {

	[System.Serializable]
	public class ReelsScaleOverrideDef {
		public string levelName = string.Empty;
		public float scaleBy = 1.0f;
	}
	
	public ReelsScaleOverrideDef[] reelsScaleOverride;
	
	public float GetScaleOverride() {
		foreach (ReelsScaleOverrideDef def in reelsScaleOverride) {
			if (def.levelName.ToLower() == LevelManager.currentLevelName.ToLower()) {
				return def.scaleBy;
			}
		}
		// With no match, or an empty array, the result is 1, which means no scaling.
		return 1.0f;
	}
	
}
