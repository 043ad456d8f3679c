// Stand-in for the game engine (UnityEngine): the static services (time, input, screen, levels, prefs, resources, raycasts, GUI).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A delta time that is always Engine.frameStep times timeScale, rather than the real time
	/// since the last frame as in Unity.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.frameStep * timeScale; } }
	}

	public struct Touch { public Vector2 position; }

	// The host sets what the device reports.
	public static class Input
	{
		public static Vector3 acceleration;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		/// <summary>
		/// An axis that was never set reads 0 here, unlike Unity, which throws an ArgumentException
		/// for an axis not set up in the input manager.
		/// </summary>
		public static float GetAxisRaw(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.OSXPlayer;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// The level loads at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Engine.scenes.FindIndex(s => s.Key == name)); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
	}

	public static class Physics
	{
		// Tests the ray against the bounds of the active colliders on the masked layers.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = Mathf.Infinity };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.objects.Where(g => (layerMask & 1 << g.layer) != 0 && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				Bounds b = c.bounds;
				// Because near starts at 0, a ray whose origin lies inside a box hits it at
				// distance 0, unlike Unity, which does not report colliders that contain the ray's
				// origin.
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = far + 1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { distance = near, point = origin + d * near, collider = c };
			}
			return hit.collider;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		// The host types into the fields through Engine.Type, numbered in the order OnGUI draws them.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			string typed;
			if (Engine.typed.TryGetValue(Engine.field++, out typed)) text = typed;
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the texture.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
