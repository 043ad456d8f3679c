// Stand-in for the game engine (UnityEngine): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// The engine's "fake null": a destroyed object equals null and is false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		internal Object Dup() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Only a GameObject can be copied: passing a component throws InvalidCastException, while
		/// Unity copies the component's object and returns the new component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position, rotation); }
		public static void Destroy(Object o) { if (o && !Engine.doomed.Contains(o)) Engine.doomed.Add(o); }
		public static void DestroyImmediate(Object o) { Engine.Kill(o); }
		/// <summary>
		/// Only components are searched, so typeof(GameObject) gives an empty array, unlike Unity.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) { return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray(); }
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true, keep, asset;
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Created(this);
		}

		/// <summary>
		/// Matches the exact name only; Unity also accepts a path of names joined by slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { Engine.Activate(this, () => self = value); }
		public void SetActiveRecursively(bool value) { Engine.Activate(this, () => { foreach (Transform t in Engine.All(transform)) t.gameObject.self = value; }); }

		public Component AddComponent(string type) { return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && !asset && Engine.building == 0) Engine.Wake(b);
			return c;
		}

		// A name matches the component's type or any of its base types.
		public Component GetComponent(string type) { return components.FirstOrDefault(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; }); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			return Engine.All(transform).Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string method, object value = null)
		{
			// Reaches behaviours whether or not the object is active and says nothing when none
			// has the method; Unity skips inactive objects and by default logs an error when no
			// receiver is found.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Message(b, method, value);
		}
		public void BroadcastMessage(string method, object value = null)
		{
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) Engine.Message(b, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Camera camera { get { return gameObject.camera; } }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
		public void BroadcastMessage(string method, object value = null) { gameObject.BroadcastMessage(method, value); }
		// Called on a fresh copy made by Instantiate, to copy what must not be shared.
		internal virtual void Cloned() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return p; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (p) p.children.Remove(this);
				p = value;
				if (p) p.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}
		public Vector3 position
		{
			// Parent scale is ignored: local positions are rotated and offset but not scaled,
			// unlike Unity.
			get { return p ? p.position + p.rotation * localPosition : localPosition; }
			set { localPosition = p ? Quaternion.Inverse(p.rotation) * (value - p.position) : value; }
		}
		public Quaternion rotation
		{
			get { return p ? p.rotation * localRotation : localRotation; }
			set { localRotation = p ? Quaternion.Inverse(p.rotation) * value : value; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}

	public class MonoBehaviour : Component
	{
		bool on = true;
		internal bool awoken, started;
		public bool useGUILayout = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Call(this, method)); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float until;
		internal Coroutine wait;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
