/*
 * Adds nothing to DefaultModel; both constructors only call the base.
 */
using System.Collections;

namespace pririto.storage
{
	public class PackagesModel : DefaultModel
	{		
		public PackagesModel() : base()
		{						
		}		

		public PackagesModel(IDictionary data) : base(data)
		{
		}
	}
}
