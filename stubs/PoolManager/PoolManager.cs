// Stands in for PathologicalGames' PoolManager: PoolManager.Pools.Create(name) makes a SpawnPool on a
// new object named after it. Nothing is spawned through the pools in this code.
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			return pool;
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public bool dontReparent;
	}
}
