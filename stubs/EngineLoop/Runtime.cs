// Part of the plain stand-in for the Unity engine: what the frame loop runs on (the live objects, the
// messages found by name, the lifecycle, coroutines, Invoke timers, the destroy queue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineLoop
{
	internal static class Runtime
	{
		internal static readonly object NoArg = new object();
		internal static readonly List<GameObject> live = new List<GameObject>();          // creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		internal static readonly List<HingeJoint> joints = new List<HingeJoint>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static int assetDepth;     // > 0 while Engine.BuildAsset runs
		internal static int deferDepth;     // > 0 while a scene is built: Awake/OnEnable wait for WakeAll
		internal static bool inEndOfFrame;

		internal sealed class Timer
		{
			internal MonoBehaviour target;
			internal string name;
			internal double due;
			internal float repeat;
			internal bool dead;
		}

		// ---- messages, found by name on the script's type or its bases, public or not ----

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue(type, out Dictionary<string, MethodInfo[]> byName))
				methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			if (byName.TryGetValue(name, out MethodInfo[] found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				List<MethodInfo> list = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				if (list.Count > 0) { found = list.ToArray(); break; }
			}
			byName[name] = found;
			return found;
		}

		static MethodInfo NoParam(Type type, string name)
		{
			MethodInfo[] ms = Methods(type, name);
			if (ms != null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e, target as Object); return null; }
		}

		// sends a message to one script; false when it has no such method
		internal static bool Send(Component c, string name, object arg, bool runCoroutine)
		{
			if (!(c is MonoBehaviour mb)) return false;
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms == null) return false;
			MethodInfo pick = null, one = null;
			foreach (MethodInfo m in ms)
			{
				if (m.GetParameters().Length == 0) { if (pick == null) pick = m; }
				else if (one == null) one = m;
			}
			object[] args = null;
			if (arg != NoArg && one != null)
			{
				Type pt = one.GetParameters()[0].ParameterType;
				if (arg == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(arg)) { pick = one; args = new object[] { arg }; }
				else if (pick == null)
				{
					Debug.LogError("Message " + name + " not sent to " + c.GetType().Name + ": it was sent a " + (arg == null ? "null" : arg.GetType().Name) + ", and its method takes a " + pt.Name + ".");
					return true;
				}
			}
			else if (pick == null)
			{
				Debug.LogError("Message " + name + " not sent to " + c.GetType().Name + ": it was sent with no value, and its method takes one.");
				return true;
			}
			object r = Call(c, pick, args);
			if (runCoroutine && r is IEnumerator e) StartCoroutine(mb, e, name);
			return true;
		}

		internal static void SendScriptable(ScriptableObject so, string name)
		{
			MethodInfo m = NoParam(so.GetType(), name);
			if (m != null) Call(so, m, null);
		}

		static bool SendToObject(GameObject g, string name, object arg)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
				if (!c.destroyed && Send(c, name, arg, true)) found = true;
			return found;
		}

		internal static void SendMessage(GameObject g, string name, object arg, SendMessageOptions options)
		{
			bool found = g.activeInHierarchy && SendToObject(g, name, arg);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("Message " + name + " reached no script, and it needed one.");
		}

		internal static void SendMessageUpwards(GameObject g, string name, object arg, SendMessageOptions options)
		{
			bool found = false;
			for (Transform t = g.transform; t != null; t = t.parentT)
				if (t.go.activeInHierarchy && SendToObject(t.go, name, arg)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("Message " + name + " reached no script, and it needed one.");
		}

		internal static void BroadcastMessage(GameObject g, string name, object arg, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			Subtree(g, all);
			bool found = false;
			foreach (GameObject x in all)
				if (!x.destroyed && x.activeInHierarchy && SendToObject(x, name, arg)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("Message " + name + ", sent down the hierarchy, reached no script, and it needed one.");
		}

		// sends to every script of every live active object (OnLevelWasLoaded, OnApplicationQuit...)
		internal static void SendToAll(string name, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.go.activeInHierarchy) Send(mb, name, arg, true);
		}

		internal static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform c in g.tr.children) Subtree(c.go, into);
		}

		// ---- lifecycle ----

		internal static Type FindType(string name, Type baseType)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t)) return t;
			}
			return null;
		}

		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		internal static Type FindComponentType(string name)
		{
			if (!componentTypes.TryGetValue(name, out Type t)) componentTypes[name] = t = FindType(name, typeof(Component));
			return t;
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("No component added: " + type + " is not a component that can be made.");
				return null;
			}
			if (type == typeof(Transform)) return g.tr;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && !req.IsAbstract && g.GetComponent(req) == null) AddComponent(g, req);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			return c;
		}

		// puts a new component on an object; Awake and OnEnable follow when the object is live and active
		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
			if (g.isAsset) return;
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is HingeJoint j) joints.Add(j);
			if (deferDepth == 0 && g.activeInHierarchy) Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed || c.go.isAsset) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb)
				{
					unstarted.Add(mb);
					MethodInfo m = NoParam(c.GetType(), "Awake");
					if (m != null) Call(c, m, null);
				}
			}
			if (c is Behaviour b && b.enabledFlag && !b.enableCalled && !c.destroyed && c.go.activeInHierarchy)
			{
				b.enableCalled = true;
				CallNoParam(c, "OnEnable");
			}
		}

		static void CallNoParam(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = NoParam(c.GetType(), name);
			if (m != null) Call(c, m, null);
		}

		static void Disable(Component c)
		{
			if (c is Behaviour b && b.enableCalled)
			{
				b.enableCalled = false;
				CallNoParam(c, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || b.go.isAsset || b.destroyed || !b.awoken) return;
			if (b.enabledFlag) Wake(b);
			else Disable(b);
		}

		// an object's activeInHierarchy flipped: wake or enable its subtree, or disable it and stop its coroutines
		internal static void ActiveChanged(GameObject g)
		{
			if (g.isAsset) return;
			List<GameObject> all = new List<GameObject>();
			Subtree(g, all);
			foreach (GameObject x in all)
			{
				if (x.destroyed) continue;
				if (x.activeInHierarchy)
				{
					foreach (Component c in x.components.ToArray())
						if (deferDepth == 0 || c.awoken) Wake(c);
				}
				else
				{
					foreach (Component c in x.components.ToArray())
					{
						if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
						Disable(c);
					}
				}
			}
		}

		// after a scene was built: Awake and OnEnable for everything active that hasn't had them
		internal static void WakeAll()
		{
			foreach (GameObject g in live.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Wake(c);
		}

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 100 && unstarted.Count > 0; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in unstarted.ToArray())
				{
					if (mb.destroyed) { unstarted.Remove(mb); continue; }
					if (mb.started || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
					mb.started = true;
					unstarted.Remove(mb);
					any = true;
					Send(mb, "Start", NoArg, true);
				}
				if (!any) break;
			}
		}

		/// <summary>
		/// This pass takes scripts in the order of the behaviours list and reads no
		/// DefaultExecutionOrder attribute. Unity orders these calls by that attribute and by the
		/// project's script execution order.
		/// </summary>
		internal static void RunFrameMessage(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.started || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
				MethodInfo m = NoParam(mb.GetType(), name);
				if (m != null) Call(mb, m, null);
			}
		}

		// ---- finding ----

		internal static List<Object> FindObjects(Type type, bool activeOnly)
		{
			List<Object> found = new List<Object>();
			bool wantGo = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject g in live)
			{
				if (g.destroyed || (activeOnly && !g.activeInHierarchy)) continue;
				if (wantGo) found.Add(g);
				foreach (Component c in g.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// as Unity: an array of the asked type, so that "as UILabel[]" works
		internal static TBase[] Typed<TBase>(List<TBase> items, Type type) where TBase : class
		{
			if (type == typeof(TBase) || !typeof(TBase).IsAssignableFrom(type)) return items.ToArray();
			Array a = Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return (TBase[])a;
		}

		// by name, or by path "a/b" (a leading '/' means from a root); active objects only
		internal static GameObject FindGameObject(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in live)
			{
				if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.tr;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentT;
					if (t == null || t.go.name != parts[i]) break;
				}
				if (i < 0 && (!rooted || t.parentT == null)) return g;
			}
			return null;
		}

		// ---- coroutines ----

		internal const int WaitFrame = 0, WaitTime = 1, WaitEndOfFrame = 2, WaitCoroutine = 3, WaitPoll = 4;

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("No coroutine started on '" + mb.name + "': the object is switched off.");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object arg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), methodName);
			MethodInfo pick = null;
			if (ms != null)
				foreach (MethodInfo m in ms)
					if (pick == null || m.GetParameters().Length == (arg == NoArg ? 0 : 1)) pick = m;
			if (pick == null)
			{
				Debug.LogError("No coroutine started: no method named '" + methodName + "'.");
				return null;
			}
			object[] args = pick.GetParameters().Length == 1 ? new[] { arg == NoArg ? null : arg } : null;
			return StartCoroutine(mb, Call(mb, pick, args) as IEnumerator, methodName);
		}

		// runs a coroutine until it yields something to wait for, or ends
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, co.owner); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.resumeFrame = Time.frames + 1;
				co.waitingOn = null;
				switch (y)
				{
					case IEnumerator sub:
						co.stack.Push(sub);
						continue;
					case Coroutine other:
						if (other.done) continue;
						co.waitKind = WaitCoroutine;
						co.waitingOn = other;
						(other.waiters ?? (other.waiters = new List<Coroutine>())).Add(co);
						return;
					case WaitForSeconds w:
						co.waitKind = WaitTime;
						co.resumeTime = Time.now + w.seconds;
						return;
					case WaitForEndOfFrame _:
						co.waitKind = WaitEndOfFrame;
						co.resumeFrame = inEndOfFrame ? Time.frames + 1 : Time.frames;
						return;
					case WWW www:
						co.waitKind = WaitPoll;
						co.waitingOn = www;
						return;
					case AsyncOperation op:
						co.waitKind = WaitPoll;
						co.waitingOn = op;
						return;
					default:
						// Any yielded value not matched above, null included, waits one frame and
						// resumes in the coroutine pass after Update. In Unity a
						// WaitForFixedUpdate resumes after the next FixedUpdate, so if one lands
						// in this case it resumes later and in another place than in Unity.
						co.waitKind = WaitFrame;
						return;
				}
			}
		}

		static void Finish(Coroutine co)
		{
			if (co.done) return;
			co.done = true;
			co.stack.Clear();
			if (co.waiters == null) return;
			List<Coroutine> w = co.waiters;
			co.waiters = null;
			foreach (Coroutine parent in w)
				if (!parent.done && parent.waitingOn == co) Advance(parent);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitKind)
			{
				case WaitFrame: return Time.frames >= co.resumeFrame;
				case WaitTime: return Time.frames >= co.resumeFrame && Time.now >= co.resumeTime - 1e-5;
				case WaitCoroutine: return ((Coroutine)co.waitingOn).done;
				case WaitPoll: return co.waitingOn is WWW w ? w.isDone : ((AsyncOperation)co.waitingOn).isDone;
			}
			return false;
		}

		// the coroutine pass after Update (endOfFrame: the WaitForEndOfFrame pass after LateUpdate)
		internal static void RunCoroutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { Finish(co); continue; }
				if ((co.waitKind == WaitEndOfFrame) != endOfFrame) continue;
				if (endOfFrame ? co.resumeFrame <= Time.frames : Ready(co)) Advance(co);
			}
			inEndOfFrame = false;
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)mb && !co.done && which(co)) Finish(co);
		}

		// ---- Invoke timers ----

		internal static void AddTimer(MonoBehaviour mb, string name, float time, float repeat)
		{
			timers.Add(new Timer { target = mb, name = name, due = Time.now + time, repeat = repeat });
		}

		internal static void CancelTimers(MonoBehaviour mb, string name)
		{
			foreach (Timer t in timers)
				if (t.target == (object)mb && (name == null || t.name == name)) t.dead = true;
			timers.RemoveAll(t => t.dead);
		}

		internal static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.dead) continue;
				if (t.target.destroyed) { t.dead = true; continue; }
				if (Time.now < t.due - 1e-5) continue;
				if (t.repeat > 0f) t.due = Math.Max(t.due + t.repeat, Time.now + 1e-4);
				else t.dead = true;
				MethodInfo m = NoParam(t.target.GetType(), t.name);
				if (m == null)
				{
					Debug.LogError("Invoke: " + t.target.GetType().Name + " has no method " + t.name + " without parameters to call.");
					continue;
				}
				if (Call(t.target, m, null) is IEnumerator e && t.target.go.activeInHierarchy) StartCoroutine(t.target, e, t.name);
			}
			timers.RemoveAll(t => t.dead);
		}

		// ---- destroying ----

		internal static void QueueDestroy(Object o, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.now + t));
		}

		internal static void RunDestroyQueue()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(p => Time.now >= p.Value - 1e-5);
				if (due.Count == 0) break;
				destroyQueue.RemoveAll(p => Time.now >= p.Value - 1e-5);
				foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g) DestroyGameObject(g);
			else if (o is Transform) Debug.LogError("A transform goes only with its object: destroy the object instead.");
			else if (o is Component c)
			{
				Disable(c);
				if (c.awoken) CallNoParam(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else
			{
				if (o is ScriptableObject so) { SendScriptable(so, "OnDisable"); SendScriptable(so, "OnDestroy"); }
				o.destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject g)
		{
			List<GameObject> all = new List<GameObject>();
			Subtree(g, all);
			foreach (GameObject x in all)
				foreach (Component c in x.components.ToArray())
				{
					if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
					Disable(c);
				}
			foreach (GameObject x in all)
				foreach (Component c in x.components.ToArray())
					if (c.awoken && !c.destroyed) CallNoParam(c, "OnDestroy");
			if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
			g.tr.parentT = null;
			foreach (GameObject x in all)
			{
				x.destroyed = true;
				foreach (Component c in x.components) c.destroyed = true;
			}
		}

		// drops destroyed things from the lists
		internal static void Compact()
		{
			live.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			unstarted.RemoveAll(b => b.destroyed);
			joints.RemoveAll(j => j.destroyed);
		}
	}
}
