/*
 * Each time it is enabled, sets every target active or inactive depending on whether the loaded
 * level is sceneName. With the defaults, targets are hidden in GameLobby and shown in every other
 * scene.
 */
using UnityEngine;
public class SetActiveBasedOnSceneName : MonoBehaviour
{
    [SerializeField]
    private GameObject[] targets;
    [SerializeField]
    private bool ifSceneSetTarget;
	[SerializeField]
	private string sceneName = "GameLobby";
    [SerializeField]
    private bool ifNotSceneSetTarget = true;

    void OnEnable()
    {
        // Application.loadedLevelName gives the name of the currently loaded level, and Equals
        // compares it exactly, including case.
        if (Application.loadedLevelName.Equals(sceneName))
        {
            foreach (GameObject go in targets)
            {
                NGUITools.SetActive(go, ifSceneSetTarget);            
            }
        }
        else
        {
            foreach (GameObject go in targets)
            {
                NGUITools.SetActive(go, ifNotSceneSetTarget);            
            }            
        }
    }
}
