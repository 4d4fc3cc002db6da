/*
 * In Start, if the current level names a background set, activates the child whose name matches it
 * (ignoring case) and deactivates the rest. In the "Creation" level, background elements also
 * activate a child named "bg_ocean". If nothing matched, genericBG is activated. An empty set name
 * leaves every child untouched.
 */
using UnityEngine;

public class EnableBasedOnLevel : MonoBehaviour {
	
	public bool backgroundElement = false;
	private bool specialCreation = false;
	
	[Tooltip("The generic 'catch all background', if the specific background is not found as a child (usually its the BG + Frame which will auto-load the current level's background texture onto it)")]
	public Transform genericBG;

	public void Start () {

		if(LevelManager.currentLevelName == "Creation")
		{
			specialCreation = true;
			Debug.Log("--------------special creation- ---------------------");
		}
		
		if(LevelManager.CurrentLevel.backgroundSetName != string.Empty) {
			GameObject[] children = new GameObject[transform.childCount];
			bool foundIt = false;
			for (int i = 0; i < transform.childCount; i++) {
				children[i] = transform.GetChild(i).gameObject;

				if(children[i] != null)
				{
					if(children[i].name.ToLower() == LevelManager.CurrentLevel.backgroundSetName.ToLower())	{
						// they match names
						foundIt = true;
						NGUITools.SetActive(children[i], true);
					}
					else if(specialCreation && backgroundElement && children[i].name.ToLower() == "bg_ocean")
					{
						foundIt = true;
						NGUITools.SetActive(children[i], true);
					}
					else {
						NGUITools.SetActive(children[i], false);
					}
				}
			}
			
			// genericBG may be one of the children just deactivated; this turns it back on.
			if(!foundIt && genericBG) {
				Debug.LogError("Did not find LevelManager.CurrentLevel.backgroundSetName");
				NGUITools.SetActive(genericBG.gameObject, true);
			}
			
		}
	}

	public void Update()
	{
	}
}
