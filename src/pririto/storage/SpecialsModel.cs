/*
 * update stores the whole incoming dictionary under "specials" along with the version, creating
 * mainDataSource first when it is null.
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class SpecialsModel : DefaultModel
	{		
		public SpecialsModel() : base()
		{						
		}
		
		public SpecialsModel(IDictionary data) : base(data)
		{			
			mainDataSource = data;
		}
		
		public override void update(IDictionary data, int version)
		{
			if(mainDataSource == null) mainDataSource = new Dictionary<string, object>();
			mainDataSource["specials"] = data;			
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
}
