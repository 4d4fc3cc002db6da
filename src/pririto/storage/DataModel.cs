using System.Collections;

namespace pririto.storage
{
	/// <summary>
	/// One kind of the server's data (knobs, specials, store items…), as StorageManager holds it:
	/// ModelFactory builds it by its data path, each server answer updates it, and it may set up the
	/// player once there is one.
	/// </summary>
	public abstract class DataModel
	{
		public abstract IDictionary getData();

		public abstract void update(IDictionary data, int version);

		public virtual void PostPlayerCreation(Player player)
		{
		}
	}
}
