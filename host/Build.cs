// The start: small helpers for building scene objects as the scene files would hold them.
using System;
using System.Reflection;
using EngineLoop;
using UnityEngine;

namespace Host
{
	public static class Build
	{
		// An object under parent (a root when parent is null) with the given components.
		public static GameObject Obj(string name, GameObject parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			foreach (Type t in components)
				if (go.GetComponent(t) == null) go.AddComponent(t);
			return go;
		}

		public static T Add<T>(string name, GameObject parent, params Type[] more) where T : Component
		{
			GameObject go = Obj(name, parent, more);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		public static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		// Something the player can touch (NGUI needs a collider), with its caption.
		public static GameObject Button(string name, GameObject parent, string caption, params Type[] components)
		{
			GameObject go = Obj(name, parent, components);
			if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
			if (caption != null) Label("Label", go, caption);
			return go;
		}

		// A button whose click calls function on target, as a UIButtonMessage set in the inspector does.
		public static GameObject Button(string name, GameObject parent, string caption, GameObject target, string function)
		{
			GameObject go = Button(name, parent, caption, typeof(UIButton), typeof(UIButtonMessage));
			UIButtonMessage message = go.GetComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return go;
		}

		// A button that hides the window (or adds that to the button).
		public static GameObject Close(GameObject window, string caption)
		{
			return Close(Button("Close", window, caption), window);
		}

		public static GameObject Close(GameObject button, GameObject window)
		{
			UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
			activate.target = window;
			activate.state = false;
			return button;
		}

		// A prefab (an asset, not in the scene) with the given components, its fields filled.
		public static GameObject Prefab(string name, params Type[] components)
		{
			return Engine.BuildAsset(() =>
			{
				GameObject go = Obj(name, null, components);
				Inspector.FillTree(go);
				return go;
			});
		}

		// Sets a serialized field, private ones too, as the inspector does.
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		// Hides the objects that those fields hold: the popups and effects that the scene keeps hidden until shown.
		public static void Hide(object target, params string[] fields)
		{
			foreach (string field in fields)
			{
				object value = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
				GameObject go = value as GameObject ?? (value as Component)?.gameObject;
				if (go != null) go.SetActive(false);
			}
		}

		// An object that the game finds by its tag.
		public static GameObject Tagged(string tag, GameObject parent)
		{
			GameObject go = Obj(tag, parent);
			go.tag = tag;
			return go;
		}
	}
}
