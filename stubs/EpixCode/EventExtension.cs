// Stands in for the EpixCode events library (Com.EpixCode.Util.Events): extension methods that let
// any object listen for named events dispatched by another object, or for global ones, with a
// priority. Dispatching calls the listeners at once, highest priority first, then in the order they
// were added. Listeners that are destroyed engine objects are dropped.
using System;
using System.Collections.Generic;
using Com.EpixCode.Util.Events.EpixEvents;

namespace Com.EpixCode.Util.Events
{
	public interface IEventObject
	{
		string Name { get; }
		object Dispatcher { get; }
		object GetParam(int index);
	}

	public static class EventPriority
	{
		public const int NORMAL = 0;
	}

	public static class EventExtension
	{
		public static class Priority
		{
			public const int Immediate = int.MaxValue;
		}

		class Listener
		{
			public object owner;
			public Action<EventObject> callback;
			public int priority;
		}

		static readonly object GLOBAL = new object();
		// dispatcher -> event name -> listeners, kept sorted by priority
		static readonly Dictionary<object, Dictionary<string, List<Listener>>> listeners = new Dictionary<object, Dictionary<string, List<Listener>>>(ReferenceEqualityComparer.Instance);

		public static void AddEventListener(this object listener, string eventName, object dispatcher, Action<EventObject> callback, int priority = EventPriority.NORMAL)
		{
			Add(listener, dispatcher, eventName, callback, priority);
		}

		public static void RemoveEventListener(this object listener, string eventName, object dispatcher, Action<EventObject> callback)
		{
			Remove(dispatcher, eventName, callback);
		}

		public static void AddGlobalEventListener(this object listener, string eventName, Action<EventObject> callback, int priority = EventPriority.NORMAL)
		{
			Add(listener, GLOBAL, eventName, callback, priority);
		}

		public static void RemoveGlobalEventListener(this object listener, string eventName, Action<EventObject> callback)
		{
			Remove(GLOBAL, eventName, callback);
		}

		public static void DispatchEvent(this object dispatcher, string eventName, params object[] args)
		{
			Dispatch(dispatcher, new EventObject(eventName, dispatcher, args));
		}

		public static void DispatchGlobalEvent(this object dispatcher, string eventName, params object[] args)
		{
			Dispatch(GLOBAL, new EventObject(eventName, dispatcher, args));
		}

		static List<Listener> ListOf(object dispatcher, string eventName, bool create)
		{
			Dictionary<string, List<Listener>> byName;
			if (!listeners.TryGetValue(dispatcher, out byName))
			{
				if (!create)
					return null;
				listeners[dispatcher] = byName = new Dictionary<string, List<Listener>>();
			}
			List<Listener> list;
			if (!byName.TryGetValue(eventName, out list) && create)
				byName[eventName] = list = new List<Listener>();
			return list;
		}

		static bool Same(Delegate a, Delegate b)
		{
			return ReferenceEquals(a.Target, b.Target) && a.Method == b.Method;
		}

		static void Add(object owner, object dispatcher, string eventName, Action<EventObject> callback, int priority)
		{
			List<Listener> list = ListOf(dispatcher, eventName, true);
			if (list.Exists(l => Same(l.callback, callback)))
				return;
			int index = list.FindIndex(l => l.priority < priority);
			list.Insert(index < 0 ? list.Count : index, new Listener { owner = owner, callback = callback, priority = priority });
		}

		static void Remove(object dispatcher, string eventName, Action<EventObject> callback)
		{
			List<Listener> list = ListOf(dispatcher, eventName, false);
			if (list != null)
				list.RemoveAll(l => Same(l.callback, callback));
		}

		static bool Gone(object owner)
		{
			UnityEngine.Object unityObject = owner as UnityEngine.Object;
			return !ReferenceEquals(unityObject, null) && unityObject == null;
		}

		static void Dispatch(object dispatcher, EventObject evt)
		{
			List<Listener> list = ListOf(dispatcher, evt.Name, false);
			if (list == null)
				return;
			list.RemoveAll(l => Gone(l.owner));
			foreach (Listener listener in list.ToArray())
			{
				if (list.Contains(listener) && !Gone(listener.owner))
					listener.callback(evt);
			}
		}
	}
}
