/*
 * Holds scrapbook definitions under mainDataSource["scrapbooks"] together with the data version.
 * update rebuilds that section from server data, turning each relative "available" value in
 * seconds into an absolute UTC time. PostPlayerCreation then gives the player every scrapbook tag
 * it lacks, with that time. Exceptions there are logged, not rethrown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using pririto.scrapbooks;


namespace pririto.storage
{
	public class ScrapbooksModel : DefaultModel
	{		
		public ScrapbooksModel() : base()
		{						
		}
		
		/// <summary>
		/// Assigns the data itself and sets version to 0 rather than passing data to the base
		/// constructor.
		/// </summary>
		public ScrapbooksModel(IDictionary data)
		{
			mainDataSource = data;
			version = 0;			
		}
	
		public override void update(IDictionary data, int version)
		{		
			// Without existing data, nothing is stored, not even the version.
			if(mainDataSource != null)
			{ 
				if(data != null)
				{
					processScrapbooksFromServer(data);
				}
				
				// The version is written even when data is null.
				if(!mainDataSource.Contains("version"))
				{
					mainDataSource.Add("version", version);
				}
				else
				{	
					mainDataSource["version"] = version;
				}				
			}
		}
		
		public override void PostPlayerCreation(Player player)
		{
			try
			{ 
				if(mainDataSource != null)
				{
					if(mainDataSource["scrapbooks"] != null)
					{
						foreach (KeyValuePair<string, object> kvp in mainDataSource["scrapbooks"] as Dictionary<string, object>)
						{											
							string tag = kvp.Key;
							
							// Entries whose value is not a dictionary are skipped.
							if(isDictionary(kvp.Value))
							{								
								Dictionary<string, object> temp = kvp.Value as Dictionary<string, object>;
								if(!player.Properties.Scrapbooks.ContainsKey(tag))
								{								
									// After update, "available" holds a DateTime, so it
									// round-trips through ToString and DateTime.Parse here.
									player.Properties.AddScrapbook(tag, System.DateTime.Parse(temp["available"].ToString()));
								}
							}
						}
					}
				}
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.LogError("Scrapbooks Error :: " + e.Message + " STACK: " + e.StackTrace);
			}
		}

		private bool isDictionary(object obj)
		{
			Dictionary<string, object> testDictionary = new Dictionary<string, object>();
			System.Type objType = obj.GetType();
			System.Type dictType = testDictionary.GetType();

			// True when the value's type and Dictionary<string, object> are assignable in either
			// direction, such as that dictionary or a subclass; a null value throws, and
			// PostPlayerCreation catches it.
			if (objType.IsAssignableFrom(dictType) || dictType.IsAssignableFrom(objType)){
				return true;
			}
			return false;
		}

		private void processScrapbooksFromServer(IDictionary data)
		{
			// Replaces the whole section, so scrapbooks the server no longer sends are dropped.
			mainDataSource["scrapbooks"] = new Dictionary<string, object>();

			foreach (KeyValuePair<string, object> kvp in data as Dictionary<string, object>)
			{	
				Dictionary<string, object> temp = kvp.Value as Dictionary<string, object>;				
				// A value of "3600" received now becomes one hour from now in UTC; the server's
				// dictionaries are changed in place and then stored.
				temp["available"] = System.DateTime.UtcNow.AddSeconds(double.Parse(temp["available"].ToString()));
				
				UnityEngine.Debug.LogWarning("Scrapbook " + temp["tag"] + " will be available " + temp["available"].ToString());

				(mainDataSource["scrapbooks"] as Dictionary<string, object>)[kvp.Key] = temp;
			}
		}
	}
}
