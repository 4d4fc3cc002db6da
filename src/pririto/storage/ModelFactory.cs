/*
 * Maps a type key to the model class to build for it. AddDataType registers each key once, since a
 * repeated key makes Dictionary.Add throw. getNewModel creates the registered class through its
 * constructor that takes the data dictionary, or a DefaultModel when the key is unregistered.
 * Registration must come before building.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace pririto.storage
{
	public class ModelFactory
	{
		private static Dictionary<string, System.Type> dataDefinitions = new Dictionary<string, System.Type>();
		
		public ModelFactory()
		{
		}
		
		public static void AddDataType(string key, System.Type type)
		{
			ModelFactory.dataDefinitions.Add(key, type);
		}
	
		public static DataModel getNewModel(string type, IDictionary data)
		{
			DataModel model;
			if(dataDefinitions.ContainsKey(type))
			{
				System.Type tempModel = dataDefinitions[type];
				// The registered type needs a public constructor taking one IDictionary and must
				// derive from DataModel.
				model = (DataModel)System.Activator.CreateInstance(tempModel, new object[] {data});
			}
			else
			{
				model = new DefaultModel(data);
			}
			return model;	
		}	
	}
}
