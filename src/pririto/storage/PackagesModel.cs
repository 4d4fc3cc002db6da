namespace pririto.storage
{
	public class PackagesModel : DefaultModel
	{		
		public PackagesModel() : base()
		{						
		}		
	}
}
