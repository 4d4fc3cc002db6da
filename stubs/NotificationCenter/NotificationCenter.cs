// Stands in for the community NotificationCenter script: components register under a notification
// name; posting sends that name to each live observer with the Notification, as SendMessage does
// (so a handler that returns IEnumerator runs as a coroutine). Destroyed observers are dropped.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	static NotificationCenter defaultCenter;
	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
				defaultCenter = new NotificationCenter();
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			Debug.Log("AddObserver: no notification name given, nothing observed.");
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
			observers[name] = list = new List<Component>();
		if (!list.Exists(o => ReferenceEquals(o, observer)))
			list.Add(observer);
	}

	public void RemoveObserver(Component observer, string name)
	{
		List<Component> list;
		if (observers.TryGetValue(name, out list))
			list.RemoveAll(o => ReferenceEquals(o, observer));
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name));
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		PostNotification(new Notification(sender, name, data));
	}

	public void PostNotification(Notification notification)
	{
		if (string.IsNullOrEmpty(notification.name))
		{
			Debug.Log("PostNotification: no notification name given, nothing posted.");
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(notification.name, out list))
			return;
		list.RemoveAll(o => o == null);
		foreach (Component observer in list.ToArray())
		{
			if (observer != null)
				observer.SendMessage(notification.name, notification, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component sender, string name)
	{
		this.sender = sender;
		this.name = name;
	}

	public Notification(Component sender, string name, Hashtable data) : this(sender, name)
	{
		this.data = data;
	}
}
