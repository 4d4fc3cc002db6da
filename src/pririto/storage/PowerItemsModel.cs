/*
 * Reads power-up definitions from mainDataSource, a Dictionary<string, object> mapping each id to
 * its definition plus a "version" entry that every method skips. getTypes lists the ids, and
 * GetAll wraps each definition in a JsonDictionary. GetPowerupDefinition returns one definition or
 * null, and getSample draws random ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage
{
	public class PowerItemsModel : DefaultModel
	{		
		public PowerItemsModel() : base()
		{						
		}
		
		public PowerItemsModel(IDictionary data) : base(data)
		{
		}
		
		public List<string> getTypes()
		{
			List<string> types = new List<string>();
			var items = mainDataSource as Dictionary<string, object>;
			
			foreach(var kvp in items)
			{
				if(kvp.Key != "version")
				{					
					types.Add(kvp.Key);
				}
			}
			return types;
		}
		
		public JsonDictionary GetPowerupDefinition(string powerupId)
		{
			if(mainDataSource.Contains(powerupId)) return new JsonDictionary(mainDataSource[powerupId] as IDictionary);	
			return null;			
		}
		
		public List<JsonDictionary> GetAll()
		{
			List<JsonDictionary> items = new List<JsonDictionary>();
			var pairs = mainDataSource as Dictionary<string, object>;

			foreach(var kvp in pairs)
			{				
				if (kvp.Key != "version")
				{
					items.Add(new JsonDictionary(kvp.Value as IDictionary));
				}
			}
			return items;
		}		
		
		public IList getSample(int count)
		{
			List<string> powerups = new List<string>();
			int i = 0;

			// More than one key guarantees an id other than "version", which the while loop needs
			// to reach count.
			if(mainDataSource.Keys.Count > 1)
			{
				while(i < count)
				{					
					foreach(var kvp in mainDataSource as Dictionary<string, object>)
					{
						if(kvp.Key == "version") continue;
						// Range(0, 10) yields 0 to 9, so each id is picked with chance 4 in 10 per
						// pass. Ids can repeat, and the result holds exactly count entries, or
						// none when count <= 0.
						int chance = Random.Range(0, 10);
						if(chance > 5 && i < count)
						{
							powerups.Add(kvp.Key);						
							i++;
						}
					}
				}
			}
			return powerups;
		}
	}
}
