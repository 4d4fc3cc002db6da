/*
 * Reads the name of the last level from PlayerPrefs and returns an empty string when no value is
 * stored.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LoadLastLevelInEditor : MonoBehaviour {

    public void SaveLastLevel(string levelName)
    {
        return;
    }

    public string GetLastLevel()
    {
        return PlayerPrefs.GetString("LastLevelInEditor", string.Empty);
    }
}
