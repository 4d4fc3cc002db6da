/*
 * A DefaultModel subclass with no members of its own; both constructors defer to the base.
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class LocationsModel : DefaultModel
	{		
		public LocationsModel() : base()
		{						
		}
		
		public LocationsModel(IDictionary data) : base(data)
		{
		}


	}
}
