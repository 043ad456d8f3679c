// Stand-in for the game engine's host program: the frame loop, scenes, prefabs and resources. Not the engine's API;
// the example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameStep = 1f / 30;
		static int frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static int building, field, pendingLevel = -1;
		static List<GameObject> dormant = new List<GameObject>();
		static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static List<Coroutine> routines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Registers a scene; the order of registration is the build index.
		public static void Scene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void Resource(string path, Object asset) { resources[path] = asset; }
		// Marks a hierarchy as a prefab asset: it never runs, Instantiate makes live copies.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in All(go.transform)) { t.gameObject.asset = true; objects.Remove(t.gameObject); }
			return go;
		}
		// Objects made inside build wake together at its end, after the host has set their fields.
		public static void Build(Action build)
		{
			building++;
			try { build(); } finally { building--; }
			if (building > 0) return;
			List<GameObject> list = dormant;
			dormant = new List<GameObject>();
			WakeAll(list.Where(g => !g.asset));
		}
		// The text the player types into the n-th GUI text field.
		public static void Type(int n, string text) { typed[n] = text; }
		public static void Quit() { Broadcast("OnApplicationQuit"); }
		public static void Load(string scene) { Application.LoadLevel(scene); Step(); }
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / frameStep); i > 0; i--) Step(); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear(); doomed.Clear(); scenes.Clear(); resources.Clear(); typed.Clear(); dormant.Clear(); starting.Clear(); routines.Clear();
			PlayerPrefs.DeleteAll();
			pendingLevel = -1; frame = 0; Time.time = 0; Time.timeScale = 1;
			Input.acceleration = Vector3.zero; Input.axes.Clear(); Input.touches = new Touch[0];
			Screen.width = 1024; Screen.height = 768; Application.platform = RuntimePlatform.OSXPlayer; GUI.color = Color.white;
		}

		public static void Step()
		{
			foreach (MonoBehaviour b in starting.ToArray())
			{
				if (b && !(b.enabled && b.gameObject.activeInHierarchy)) continue;
				starting.Remove(b);
				b.started = true;
				if (b) Message(b, "Start");
			}
			Broadcast("Update");
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
				if (c.frame < frame && Time.time + 1e-4f >= c.until && (c.wait == null || c.wait.done)) Advance(c);
			}
			Broadcast("LateUpdate");
			// Bodies move here, after LateUpdate, by velocity × deltaTime with no gravity or
			// collisions; Unity simulates physics in fixed steps before Update.
			foreach (Rigidbody r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
			field = 0;
			Broadcast("OnGUI");
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if (pendingLevel >= 0)
			{
				foreach (GameObject go in objects.Where(g => !g.transform.parent && !g.keep).ToArray()) Kill(go);
				Application.loadedLevel = pendingLevel;
				Application.loadedLevelName = scenes[pendingLevel].Key;
				pendingLevel = -1;
				Build(scenes[Application.loadedLevel].Value);
			}
			Time.time += Time.deltaTime;
			frame++;
		}

		static void Broadcast(string method)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
					if (b && b.started && b.enabled && go.activeInHierarchy) Message(b, method);
		}

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			if (building > 0) dormant.Add(go);
		}

		// Awake and OnEnable run once the behaviour's object is active; Start waits for the next frame.
		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken || !b || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Message(b, "Awake");
			if (b && b.enabled) Message(b, "OnEnable");
			starting.Add(b);
		}

		static void WakeAll(IEnumerable<GameObject> list)
		{
			foreach (GameObject go in list.ToArray()) foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
		}

		internal static void Activate(GameObject go, Action change)
		{
			MonoBehaviour[] all = go.GetComponentsInChildren<MonoBehaviour>(true);
			bool[] before = all.Select(b => b.enabled && b.gameObject.activeInHierarchy).ToArray();
			change();
			if (building > 0 || go.asset) return;
			for (int i = 0; i < all.Length; i++)
			{
				bool now = all[i].enabled && all[i].gameObject.activeInHierarchy;
				if (!all[i].awoken) Wake(all[i]);
				else if (before[i] != now) Message(all[i], now ? "OnEnable" : "OnDisable");
			}
		}

		internal static IEnumerable<Transform> All(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToArray()) foreach (Transform d in All(c)) yield return d;
		}

		internal static void Kill(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
			foreach (Transform t in All(go.transform).ToArray())
			{
				objects.Remove(t.gameObject);
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
			}
		}

		// A live copy of the hierarchy; references inside it point at the copy, as the engine does.
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object to, v = f.GetValue(c) as Object;
						Object[] array = f.GetValue(c) as Object[];
						if (v != null && map.TryGetValue(v, out to)) f.SetValue(c, to);
						if (array == null) continue;
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++) if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out to)) array[i] = to;
						f.SetValue(c, array);
					}
				c.Cloned();
			}
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			foreach (Transform t in All(copy.transform)) Created(t.gameObject);
			if (building == 0) WakeAll(All(copy.transform).Select(t => t.gameObject));
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = (GameObject)original.Dup();
			map[original] = g;
			g.asset = g.keep = false;
			// Components are memberwise copies, so private fields carry over and collections other
			// than Object arrays stay shared unless Cloned replaces them; Unity's Instantiate
			// copies only serialized fields and gives serialized lists their own copies.
			g.components = original.components.Select(c => { Component k = (Component)c.Dup(); k.gameObject = g; map[c] = k; return k; }).ToList();
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.awoken = b.started = false;
			g.transform = (Transform)map[original.transform];
			g.transform.p = parent;
			g.transform.children = new List<Transform>();
			if (parent) parent.children.Add(g.transform);
			foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) routines.Add(c);
			return c;
		}

		// Runs the coroutine to its next yield: a number or null waits a frame, WaitForSeconds game time, a Coroutine its end.
		static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext()) { c.done = true; routines.Remove(c); return; }
			object y = c.routine.Current;
			c.frame = frame;
			c.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
			c.wait = y as Coroutine;
		}

		// Calls a message method (private ones too); one that returns IEnumerator runs as a coroutine.
		internal static void Message(MonoBehaviour b, string method, object value = null)
		{
			IEnumerator r = value == null ? Call(b, method) as IEnumerator : Call(b, method, value) as IEnumerator;
			if (r != null) b.StartCoroutine(r);
		}

		internal static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), method, args.Length);
			if (m == null && args.Length > 0) { m = Find(target.GetType(), method, 0); args = new object[0]; }
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static MethodInfo Find(Type type, string method, int count)
		{
			string key = type.FullName + "." + method + "/" + count;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
			return methods[key] = m;
		}
	}
}
