// Stand-in for the game engine (UnityEngine): the built-in components, which keep their state; no physics or rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			// Force mode changes velocity at once by force / mass × frameStep, where Unity gathers
			// forces for its next physics step.
			velocity += mode == ForceMode.Force ? force / mass * Engine.frameStep : force;
		}
		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool active = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public virtual Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.one * radius * 2); } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class Texture : Object { public int width = 64; }
	public class Texture2D : Texture { }
	/// <summary>
	/// Any name yields a new shader, while Unity returns null when no shader has that name.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		internal Material Copy() { return (Material)Dup(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void Cloned() { material = material.Copy(); }
	}

	public class AudioClip : Object { public float length = 1; }

	// A source with a clip "plays" for the clip's length in game time.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		float end = -1;
		public bool isPlaying { get { return Time.time < end; } }
		public void Play() { end = clip ? Time.time + clip.length : -1; }
		public void Stop() { end = -1; }
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1, time;
	}

	// An animation plays the named state for its length in game time.
	public class Animation : Component, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		float end = -1;
		public WrapMode wrapMode;
		public bool isPlaying { get { return Time.time < end; } }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		// Host: gives this animation a clip of the given length.
		public void AddState(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }
		public void Play() { if (states.Count > 0) Play(states[0].name); }
		public void Play(string name) { AnimationState s = this[name]; if (s != null) end = Time.time + s.length / Mathf.Abs(s.speed); }
		/// <summary>
		/// Switches at once without blending, unlike Unity, which fades over 0.3 seconds by
		/// default.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { end = -1; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		internal override void Cloned() { states = states.Select(s => new AnimationState { name = s.name, length = s.length, speed = s.speed, time = s.time }).ToList(); }
	}

	public class ParticleEmitter : Component
	{
		public Vector3 worldVelocity;
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class GUIText : Component { public string text = ""; }

	public class Camera : Component
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		// The active camera tagged "MainCamera".
		public static Camera main { get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c); } }
		/// <summary>
		/// Ignores rotation and field of view, offsetting from the screen centre in world units,
		/// unlike Unity's perspective projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 d = p - transform.position; return new Vector3(Screen.width / 2 + d.x, Screen.height / 2 + d.y, d.z); }
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
}
