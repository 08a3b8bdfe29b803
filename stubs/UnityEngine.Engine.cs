// Stand-in for the Unity engine's player loop, as the host program drives it: scenes built in code,
// one frame a call (Awake/Start/Update/LateUpdate, coroutines, Invoke, triggers, Destroy, LoadLevel),
// clones, and the messages printed to the host. Not Unity's code: a plain replacement written from the
// game's calls. The host program (play/) and the tests use the members marked "host".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal class Invocation { public MonoBehaviour target; public GameObject receiver; public string method; public Action action; public double due; }
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static int pendingLevel = -1;
		internal static int frameCount;
		internal static bool inEndOfFrame;
		internal static double time;

		/// host: where printed lines go.
		public static Action<string> Output = Console.WriteLine;
		/// host: set when the game called Application.Quit.
		public static bool QuitRequested;
		/// host: the scene index loaded last.
		public static int LoadedLevel { get; internal set; }

		/// host: registers the code that builds scene i.
		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		/// host: a fresh start (no objects, time 0), then scene i built at once.
		public static void Start(int index)
		{
			Clear();
			time = 0; frameCount = 0; Time.timeScale = 1f; QuitRequested = false;
			Input.Reset();
			Build(index);
		}
		/// host: keeps obj and its children out of the scene as an asset that only clones bring in.
		public static GameObject MakePrefab(GameObject obj) { obj.prefab = true; return obj; }
		/// host: every live object of the scene (prefabs left out).
		public static IEnumerable<GameObject> SceneObjects() { foreach (GameObject g in objects.ToArray()) if (g.InScene) yield return g; }

		static void Clear()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); overlaps.Clear();
		}

		static void Build(int index)
		{
			Clear();
			LoadedLevel = index;
			Output("Scene loaded: " + index);
			building = true;
			try { scenes[index](); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) if (g.InScene && g.activeInHierarchy) AwakeObject(g);
		}

		/// host: plays one frame of 1/60 s.
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = Time.frameTime * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour b in live) if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in live) if (IsLive(b)) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && (c.kind == 0 && c.resumeFrame <= frameCount || c.kind == 1 && c.resumeAt <= time)) Resume(c);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due > time) continue;
				invokes.Remove(inv);
				if (inv.action != null) { try { inv.action(); } catch (Exception ex) { Report(ex); } }
				else if (inv.target != null) { if (inv.target.gameObject.InScene) Call(inv.target, inv.method, null); }
				else if (inv.receiver.InScene) foreach (Component c in inv.receiver.components.ToArray()) if (c is MonoBehaviour mb) Call(mb, inv.method, null);
			}
			foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && IsLive(b)) Send(b, "LateUpdate");
			// Only BoxColliders are tested, as axis-aligned bounds, and only OnTriggerEnter is
			// sent: once, when a pair starts overlapping, to each side that has the method. Unity
			// also sends OnTriggerStay and OnTriggerExit, needs a Rigidbody on one side, and runs
			// triggers in its physics step before Update, not after LateUpdate.
			Triggers();
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.kind == 2 && c.resumeFrame <= frameCount) Resume(c);
			inEndOfFrame = false;
			coroutines.RemoveAll(c => c.done);
			foreach (KeyValuePair<Object, double> d in destroys.ToArray()) if (d.Value <= time) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Build(level); }
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects) if (g.InScene && g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
			return list;
		}
		static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.InScene && b.go.activeInHierarchy; }

		internal static void AwakeHierarchy(GameObject g) { if (!building && g.InScene) AwakeObject(g); }
		static void AwakeObject(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			foreach (Transform child in g.transform.children.ToArray()) AwakeObject(child.gameObject);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
			methods[(t, name)] = m;
			return m;
		}
		static void Send(MonoBehaviour b, string message) { Call(b, message, null); }
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator e) StartCoroutine(b, e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}
		static void Report(Exception ex) { Output("Exception: " + ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}
		static void Resume(Coroutine c)
		{
			// A coroutine stops here only when its owner is destroyed or out of the scene, so it
			// keeps running while the owner's object is inactive. In Unity, deactivating that
			// object also stops it.
			if (c.owner.destroyed || !c.owner.go.InScene) { c.done = true; return; }
			try { if (!c.routine.MoveNext()) { c.done = true; return; } }
			catch (Exception ex) { c.done = true; Report(ex); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) { c.kind = 1; c.resumeAt = time + w.seconds; }
			else if (y is WaitForEndOfFrame) { c.kind = 2; c.resumeFrame = frameCount + (inEndOfFrame ? 1 : 0); }
			else { c.kind = 0; c.resumeFrame = frameCount + 1; }
		}
		internal static void StopCoroutines(Predicate<Coroutine> which) { foreach (Coroutine c in coroutines) if (which(c)) c.done = true; }
		internal static void StopCoroutinesUnder(GameObject g)
		{
			StopCoroutines(c => { for (Transform t = c.owner.go.transform; t != null; t = t.parent) if (t.gameObject == g) return true; return false; });
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay) { invokes.Add(new Invocation { target = target, method = method, due = time + delay }); }
		internal static void SendLater(GameObject receiver, string method, float delay) { invokes.Add(new Invocation { receiver = receiver, method = method, due = time + delay }); }
		// A service's answer, delivered on the main thread after the call that asked for it has returned.
		internal static void Later(Action action) { invokes.Add(new Invocation { action = action, due = time }); }

		internal static void Destroy(Object obj, float delay) { if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, double>(obj, time + delay)); }
		static void DestroyNow(Object obj)
		{
			if (obj is GameObject g)
			{
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				MarkDestroyed(g);
			}
			else if (obj is Component c && c.go != null) { c.go.components.Remove(c); c.destroyed = true; }
		}
		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.go : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (!building) AwakeObject(copy);
			return original is Component ? map[original] : copy;
		}
		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			map[source] = g; map[source.transform] = g.transform;
			g.tag = source.tag; g.layer = source.layer; g.activeSelfValue = source.activeSelfValue;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.components.Add(n); map[c] = n;
			}
			foreach (Transform child in source.transform.children) CloneObject(child.gameObject, map).transform.SetParentLocal(g.transform);
			return g;
		}
		/// <summary>
		/// Every instance field is copied, including private and non-serialized ones. The
		/// exceptions are readonly fields, which keep the new instance's initial values, and
		/// MonoBehaviour's own fields. Unity's Instantiate copies only serialized fields.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || t == typeof(MonoBehaviour)) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			if (from is Animator a) ((Animator)to).CopyFrom(a);
		}
		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array arr)
			{
				Array n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) n.SetValue(MapValue(arr.GetValue(i), map), i);
				return n;
			}
			// Only arrays and generic lists get a fresh copy. Any other reference, such as a
			// Dictionary, ends up shared by the original and the clone, whereas a Unity clone gets
			// its own from the field's initializer.
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) n.Add(MapValue(item, map));
				return n;
			}
			return v;
		}

		static void Triggers()
		{
			List<BoxCollider> all = new List<BoxCollider>();
			foreach (GameObject g in objects) if (g.InScene && g.activeInHierarchy) foreach (Component c in g.components) if (c is BoxCollider b && b.enabled) all.Add(b);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (BoxCollider a in all)
			{
				if (!HasReceiver(a.go)) continue;
				a.Bounds(out Vector3 amin, out Vector3 amax);
				foreach (BoxCollider b in all)
				{
					if (a == b || !(a.isTrigger || b.isTrigger)) continue;
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (!overlaps.Contains((a, b))) entered.Add((a, b));
				}
			}
			overlaps = now;
			foreach ((Collider a, Collider b) in entered)
				if (!a.destroyed && !b.destroyed && a.go.activeInHierarchy && b.go.activeInHierarchy)
					foreach (Component c in a.go.components.ToArray()) if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnTriggerEnter", b);
		}
		static bool HasReceiver(GameObject g)
		{
			foreach (Component c in g.components) if (c is MonoBehaviour && Method(c.GetType(), "OnTriggerEnter") != null) return true;
			return false;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every Step advances time by a fixed 1/60 s times timeScale. Unity's deltaTime measures
		/// how long the real frame took.
		/// </summary>
		internal const float frameTime = 1f / 60f;
		public static float deltaTime = frameTime;
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// The address is only printed here, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("URL opened: " + url); }
		public static void Quit() { Engine.QuitRequested = true; Engine.Output("Quit"); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1920 by 1080 here. Unity reports the real display or window size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}
