/*
 * Carries a one-shot request to activate an object from one scene into the next through
 * PlayerPrefs. When enableOnClick is set, OnClick saves a JSON map of nextScene and a "True" flag
 * under saveName. In the target scene, Start reads the map back; if the stored scene equals the
 * loaded level, it activates objectToBeEnabled and deletes the key, so the activation happens
 * once. Both sides must use the same saveName.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateObjectInOtherScene : MonoBehaviour {

	[SerializeField] private string saveName;
	
	[SerializeField] private string nextScene;

	[SerializeField] private bool enableOnClick;

	[SerializeField] private GameObject objectToBeEnabled;

	private Dictionary<string, string> dataStored;
	private string sceneKey = "SceneName";
	private string objectKey = "ObjectName";
	
	private void Start()
	{
		if(PlayerPrefs.HasKey(saveName))
		{
			// Assumes the saved string parses to a JSON object, which MiniJSON returns as a
			// Dictionary<string, object>.
			var storedData = (Dictionary<string, object>)MiniJSON.Json.Deserialize(PlayerPrefs.GetString(saveName));
			if(storedData.Count > 0 && storedData.ContainsKey(sceneKey) && storedData.ContainsKey(objectKey))
			{
				// The values are objects, so Equals compares string content: a saved nextScene of
				// "Level2" matches only while "Level2" is the loaded level.
				if(storedData[sceneKey].Equals(Application.loadedLevelName) && storedData[objectKey].Equals("True"))
				{
					if(objectToBeEnabled != null)
					{
						// The key is removed only after the object is activated; with no object
						// assigned, the request stays saved.
						objectToBeEnabled.SetActive(true);
						storedData.Clear();
						PlayerPrefs.DeleteKey(saveName);
					}
				}
			}
		}
		else
		{
			dataStored = new Dictionary<string, string>();
		}
	}

	private void OnClick()
	{
		if(enableOnClick)
		{
			// dataStored stays null when Start found an existing save, so it is created here
			// instead.
			if(dataStored == null)
			{
				dataStored = new Dictionary<string, string>();
			}
			dataStored[sceneKey] = nextScene;
			dataStored[objectKey] = "True";
			
			PlayerPrefs.SetString(saveName, MiniJSON.Json.Serialize(dataStored));
		}
	}
}
