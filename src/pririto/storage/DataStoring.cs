using System.Collections;
using System.IO;
using UnityEngine;
using MiniJSON;

namespace pririto.storage
{
	/// <summary>
	/// Keeps data sets as JSON files named after them in the app's data folder, and reads the data
	/// sets that ship with the game as Resources text assets.
	/// </summary>
	public class DataStoring
	{
		public void SaveData(IDictionary data, string name)
		{
			File.WriteAllText(PathOf(name), Json.Serialize(data));
		}

		/// <summary>
		/// The saved data set, or defaultData when none has been saved.
		/// </summary>
		public IDictionary LoadData(string name, IDictionary defaultData)
		{
			string path = PathOf(name);
			if (!File.Exists(path))
			{
				return defaultData;
			}
			return Json.Deserialize(File.ReadAllText(path)) as IDictionary ?? defaultData;
		}

		public IDictionary LoadFromResources(string name)
		{
			TextAsset asset = Resources.Load<TextAsset>(name);
			return asset != null ? Json.Deserialize(asset.text) as IDictionary : null;
		}

		private static string PathOf(string name)
		{
			return Path.Combine(Application.persistentDataPath, name + ".json");
		}
	}
}
