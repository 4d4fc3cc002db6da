/*
 * A DefaultModel subclass whose data constructor also assigns the data to mainDataSource after
 * calling the base.
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class PromotionsModel : DefaultModel
	{		
		public PromotionsModel() : base()
		{						
		}
		
		public PromotionsModel(IDictionary data) : base(data)
		{			
			mainDataSource = data;
		}
	}
}
