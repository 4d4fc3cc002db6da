/*
 * On enable, when the loaded scene's name equals the scene enum's name, activates the object if
 * showInstead is set and deactivates it otherwise.
 */
using UnityEngine;

public class HideGameObjectBasedOnScene : MonoBehaviour
{

	public bool showInstead;
	public Scenes scene;

	void OnEnable()
	{
		if (Application.loadedLevelName == scene.ToString())
		{
			if(showInstead)
			{
				NGUITools.SetActive(gameObject, true);
			}
			else
			{
				NGUITools.SetActive(gameObject, false);
			}

		}
	}

}
