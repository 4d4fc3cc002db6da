// Part of the plain stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using EngineLoop;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, this stub has no StopCoroutine(Coroutine), StartCoroutine(string, object) or
	/// IsInvoking, so code that calls them will not compile against it.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Runtime.StartCoroutine(this, methodName, Runtime.NoArg); }

		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.routine == routine); }
		public void StopAllCoroutines() { Runtime.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Runtime.AddTimer(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddTimer(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Runtime.CancelTimers(this, null); }
		public void CancelInvoke(string methodName) { Runtime.CancelTimers(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("No ScriptableObject made: " + type + " is not a script of that kind.");
				return null;
			}
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Runtime.SendScriptable(so, "Awake");
			Runtime.SendScriptable(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
