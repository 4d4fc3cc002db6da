/*
 * Turns the CoinPack, KeyPack, PowerUpPack and Dauber lists in mainDataSource into display items.
 * On every call, getPacks rebuilds a map from each display-name constant to a list of
 * JsonDictionary items. Each item has price, name and sprite, and non-dauber packs also have
 * amount. getDauber finds one dauber entry by a key it contains. All four lists must be present,
 * since processList reads their Count.
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class StoreItemsModel : DefaultModel
	{		
		public StoreItemsModel() : base()
		{						
		}
		
		public StoreItemsModel(IDictionary data) : base(data)
		{
		}			
	
		public IDictionary getDauber(string id) 
		{
			IList daubers = mainDataSource["Dauber"] as IList;
			for(int i = 0; i < daubers.Count; i++)
			{
				var dauber = daubers[i] as Dictionary<string,object>;
				// Returns the first dauber dictionary holding the id as a key, or null when none
				// does.
				if(dauber.ContainsKey(id))
				{
					return dauber;
				}
			}
			return null; 
		}

		public const string COINS = "Coin Packs";
		public const string KEYS = "Key Packs";
		public const string POWERUPS = "PowerUp Packs";
		public const string DAUBERS = "Daubers";

		public Dictionary<string, object> getPacks()
		{
			return processPacks();
		}
		
		private Dictionary<string, object> processPacks() 
		{
			Dictionary<string, object> packCollection = new Dictionary<string, object>();
			packCollection.Add(COINS, processList(mainDataSource["CoinPack"] as IList, COINS));
			packCollection.Add(KEYS, processList(mainDataSource["KeyPack"] as IList, KEYS));			
			packCollection.Add(POWERUPS, processList(mainDataSource["PowerUpPack"] as IList, POWERUPS));			
			packCollection.Add(DAUBERS, processList(mainDataSource["Dauber"] as IList, DAUBERS));			
			
			return packCollection;
		}
	
		private List<JsonDictionary> processList(IList objects, string itemType)
		{
			List<JsonDictionary> items = new List<JsonDictionary>();
			for (int i = 0; i < objects.Count; i++)
			{
				IDictionary rawItem = objects[i] as IDictionary;
				JsonDictionary temp = new JsonDictionary();
				string itemName;
				if(itemType != DAUBERS)
				{
					// Packs are named by type and 1-based position, so the second coin pack is
					// "Coin Packs_2"; the source "count" is stored as "amount".
					itemName = itemType + "_" + (i + 1);
					// Values go through ToString and int.Parse, so numeric and string JSON both
					// work and anything non-numeric throws.
					temp.Add("price", int.Parse(rawItem["price"].ToString()));
					temp.Add("amount", int.Parse(rawItem["count"].ToString()));
				}
				else
				{
					// A dauber's price is read from its own entry under the name getDataName
					// returns.
					itemName = getDataName(rawItem);
					temp.Add("price", int.Parse(rawItem[itemName].ToString()));
				}
				temp.Add("name", itemName);
				temp.Add("sprite", getImageforItem(itemType, itemName));
				
				items.Add(temp);
			}
			return items;
		}
		
		private string getImageforItem(string itemType, string itemName)
		{
			string imageName;
			switch(itemType)
			{
				case COINS:
					imageName = "coin";
				break;
				case KEYS:
				imageName = "key3";
				break;
				case POWERUPS:
					imageName = "bolt3";
				break;
				default:
					// Each pack type has a fixed sprite, while daubers use their own name as the
					// sprite.
					imageName = itemName;
				break;
			}
			return imageName;
		}
	}
}
