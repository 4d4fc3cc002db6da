using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	/// <summary>
	/// A model that keeps the server's data as it came (mainDataSource) with its version; an update
	/// replaces both. The *Model classes read their own keys from it.
	/// </summary>
	public class DefaultModel : DataModel
	{
		protected IDictionary mainDataSource;
		protected int version;

		public DefaultModel()
		{
			mainDataSource = new Dictionary<string, object>();
		}

		public DefaultModel(IDictionary data)
		{
			mainDataSource = data;
		}

		public override IDictionary getData()
		{
			return mainDataSource;
		}

		public override void update(IDictionary data, int version)
		{
			mainDataSource = data;
			this.version = version;
		}

		/// <summary>
		/// The name of an item that is written as { name: value }: its first key.
		/// </summary>
		protected string getDataName(IDictionary item)
		{
			foreach (object key in item.Keys)
			{
				return key.ToString();
			}
			return null;
		}
	}
}
