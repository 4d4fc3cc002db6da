using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage
{
	/// <summary>
	/// Holds the server's data, one model a data path ("knobs", "specials", …), each built by
	/// ModelFactory from the type registered for its path. A server answer updates every model it
	/// carries. The knobs named in RequiredUpdatedKnobs are also kept in PlayerPrefs, so the next
	/// start has them before the server answers.
	/// </summary>
	public class StorageManager
	{
		public const string KNOBS = "knobs";

		public static readonly List<string> RequiredUpdatedKnobs = new List<string> { "leaderboard", "update_prompt" };

		private Dictionary<string, DataModel> models = new Dictionary<string, DataModel>();

		public StorageManager()
		{
			ModelFactory.AddDataType(KNOBS, typeof(KnobsModel));
		}

		public KnobsModel getKnobs()
		{
			return getModel(KNOBS) as KnobsModel;
		}

		/// <summary>
		/// The model of a data path; an empty one until the server has sent that data.
		/// </summary>
		public DataModel getModel(string dataPath)
		{
			DataModel model;
			if (!models.TryGetValue(dataPath, out model))
			{
				model = ModelFactory.getNewModel(dataPath, new Dictionary<string, object>());
				models.Add(dataPath, model);
			}
			return model;
		}

		public void update(IDictionary data, int version)
		{
			foreach (DictionaryEntry entry in data)
			{
				IDictionary modelData = entry.Value as IDictionary;
				if (modelData == null)
				{
					continue;
				}
				string dataPath = entry.Key.ToString();
				getModel(dataPath).update(modelData, version);
				if (dataPath == KNOBS)
				{
					foreach (string knob in RequiredUpdatedKnobs)
					{
						if (modelData.Contains(knob))
						{
							PlayerPrefs.SetString(knob, MiniJSON.Json.Serialize(modelData[knob]));
						}
					}
					PlayerPrefs.Save();
				}
			}
		}

		public void PostPlayerCreation(Player player)
		{
			foreach (DataModel model in models.Values)
			{
				model.PostPlayerCreation(player);
			}
		}
	}
}
