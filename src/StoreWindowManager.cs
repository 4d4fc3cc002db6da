using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the windows that open over the store (scratch card upsell, clubs receipt) one at a time,
/// in the order they were added: the next one opens once the current one has closed.
/// </summary>
public class StoreWindowManager : MonoSingletonSelfGenerating<StoreWindowManager>
{
	private Queue<GameObject> windows = new Queue<GameObject>();
	private GameObject current;

	public void Add(GameObject window)
	{
		if (window != current && !windows.Contains(window))
		{
			windows.Enqueue(window);
		}
	}

	private void Update()
	{
		if (current != null && current.activeSelf)
		{
			return;
		}
		current = null;
		if (windows.Count > 0)
		{
			current = windows.Dequeue();
			if (current != null)
			{
				NGUITools.SetActive(current, true);
			}
		}
	}
}
