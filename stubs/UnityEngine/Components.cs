// Stand-in for the Unity engine's assets and built-in components: they only keep the values that
// the scripts give them, to be read back. No rendering, audio or physics engine is behind them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { }
	}
	public class RenderTexture : Texture { }
	public class Font : Object { }
	public class Shader : Object { }
	public class AudioClip : Object { }
	public class PhysicMaterial : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Texture GetTexture(string name) { return values.TryGetValue(name, out object v) ? (Texture)v : null; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0f; }
		public Color GetColor(string name) { return values.TryGetValue(name, out object v) ? (Color)v : new Color(0, 0, 0, 0); }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip that Play or PlayOneShot started, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		public bool mute;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub isPlaying stays true after Play, as no clip ever ends; Unity clears it when
		/// the clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		/// <summary>
		/// Returns true for any name, even one with no such clip, where Unity returns false.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name) { playing = name; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
	}

	public class Renderer : Component
	{
		/// <summary>
		/// The material property below hands out this same object, where Unity gives each renderer
		/// its own copy, so edits through material also reach sharedMaterial here.
		/// </summary>
		Material shared;
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
		/// <summary>As the engine does, a renderer with no material hands out a new one.</summary>
		public Material material { get { return shared ?? (shared = new Material(null)); } set { shared = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3>();
		public float startWidth, endWidth;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count)
		{
			while (positions.Count < count) positions.Add(Vector3.zero);
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public int positionCount { get { return positions.Count; } }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Collider : Component
	{
		public PhysicMaterial sharedMaterial;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool freezeRotation;
		/// <summary>The sums of what AddForce and AddRelativeForce, and AddRelativeTorque, were given.</summary>
		public Vector3 force, torque;
		public void AddForce(Vector3 f) { force = force + f; }
		/// <summary>
		/// The mode is ignored and the sums never change velocity, unlike Unity's physics.
		/// </summary>
		public void AddRelativeForce(Vector3 f, ForceMode mode) { force = force + transform.TransformDirection(f); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { torque = torque + transform.TransformDirection(t); }
	}
}
