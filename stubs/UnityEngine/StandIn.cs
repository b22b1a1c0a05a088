// Stand-in for the Unity engine's player loop. The host (a test or the example) plays the engine
// with this one class: it runs frames, holds keys, buttons and axes, clicks screen points, sets the
// level names of the build settings and clears everything between tests. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>A GUI call that a frame drew: a label's text or a texture, at its rect.</summary>
		public class Drawn
		{
			public Rect rect;
			public string text;
			public Texture texture;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> heldLastFrame = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] levelNames = new string[0];
		internal static int levelToLoad = -1;
		internal static float scaledTime;
		internal static int frameCount;
		internal static Vector2? click;

		/// <summary>Every object of the scene, active or not.</summary>
		public static IList<GameObject> Scene { get { return scene.AsReadOnly(); } }
		/// <summary>What GUI.Label and GUI.DrawTexture drew in the last frame.</summary>
		public static readonly List<Drawn> GUIDrawn = new List<Drawn>();
		/// <summary>What Gizmos drew: "sphere" or "line", its colour, its points and radius.</summary>
		public static readonly List<string> GizmosDrawn = new List<string>();
		/// <summary>The materials that Graphics.Blit was given.</summary>
		public static readonly List<Material> Blits = new List<Material>();
		/// <summary>The addresses that Application.OpenURL was given.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitAsked;

		/// <summary>Clears the scene, input, prefs, time, level and records.</summary>
		public static void Reset()
		{
			ClearScene();
			held.Clear(); heldLastFrame.Clear(); axes.Clear();
			GUIDrawn.Clear(); GizmosDrawn.Clear(); Blits.Clear(); OpenedURLs.Clear(); QuitAsked = false;
			PlayerPrefs.ints.Clear(); PlayerPrefs.strings.Clear(); Resources.loaded.Clear();
			levelNames = new string[0]; levelToLoad = -1; Application.loadedLevel = 0; Application.loadedLevelName = "";
			scaledTime = 0; frameCount = 0; click = null;
			Time.timeScale = 1; Time.deltaTime = 0; Screen.width = 1280; Screen.height = 800;
		}

		/// <summary>The build settings: level names by index; sets the level that is open now.</summary>
		public static void SetLevels(int loaded, params string[] names)
		{
			levelNames = names;
			Application.loadedLevel = loaded;
			Application.loadedLevelName = loaded < names.Length ? names[loaded] : "";
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>Holds a key (KeyCode name) or a button ("Fire1") until Release.</summary>
		public static void Hold(string keyOrButton) { held.Add(keyOrButton); }
		public static void Hold(KeyCode key) { Hold(key.ToString()); }
		public static void Release(string keyOrButton) { held.Remove(keyOrButton); }
		public static void Release(KeyCode key) { Release(key.ToString()); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		/// <summary>Clicks a screen point in the next frame's OnGUI.</summary>
		public static void Click(float x, float y) { click = new Vector2(x, y); }
		/// <summary>A GameObject that is not in the scene, like a prefab, to be given to Instantiate.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>Runs a frame of the given seconds, or several.</summary>
		public static void Frames(int count, float seconds)
		{
			for (int i = 0; i < count; i++) Frame(seconds);
		}

		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			scaledTime += Time.deltaTime;
			GUIDrawn.Clear();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && Running(b)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in all) if (b.started && Running(b)) Call(b, "Update", null);
			foreach (MonoBehaviour b in all) if (b.started && Running(b)) Call(b, "LateUpdate", null);
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.frame < frameCount && scaledTime >= c.resumeAt) { coroutines.Remove(c); Step(c); }
			}
			RenderTexture source = new RenderTexture(), destination = new RenderTexture();
			foreach (MonoBehaviour b in Behaviours())
				if (Running(b) && b.GetComponent<Camera>() != null) Call(b, "OnRenderImage", source, destination);
			foreach (MonoBehaviour b in Behaviours())
				if (Running(b)) { GUI.matrix = Matrix4x4.identity; Call(b, "OnGUI", null); }
			click = null;
			foreach (var d in destroyQueue.Where(d => d.Value <= scaledTime).ToList())
			{
				destroyQueue.Remove(d);
				if (d.Key is GameObject) Kill((GameObject)d.Key);
				else if (d.Key) { d.Key.destroyed = true; ((Component)d.Key).gameObject.components.Remove((Component)d.Key); }
			}
			if (levelToLoad >= 0)
			{
				SetLevels(levelToLoad, levelNames);
				levelToLoad = -1;
				ClearScene();
			}
			heldLastFrame = new HashSet<string>(held);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Running(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && b.gameObject.inScene; }

		static void ClearScene()
		{
			foreach (GameObject g in scene.ToList()) Kill(g);
			scene.Clear(); destroyQueue.Clear(); coroutines.Clear();
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in g.transform) Kill(child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			scene.Remove(g);
		}

		/// <summary>Calls a message method by name, private or public, as the engine does.</summary>
		internal static void Call(Component c, string method, params object[] args)
		{
			if (args != null && args.Length == 1 && args[0] == null) args = null;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= (args == null ? 0 : args.Length));
				if (m == null) continue;
				object[] given = m.GetParameters().Length == 0 ? null : args;
				try { m.Invoke(c, given); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}

		internal static void AwakeAll(GameObject g)
		{
			if (!g.inScene) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
			foreach (Transform child in g.transform) if (child.gameObject.activeSelf) AwakeAll(child.gameObject);
		}
		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>Runs a coroutine to its next yield and queues it for the frame it waits for.</summary>
		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frameCount;
			c.resumeAt = wait == null ? 0 : scaledTime + wait.seconds;
			coroutines.Add(c);
		}

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(source, map);
			clone.name = source.name + "(Clone)";
			foreach (GameObject g in map.Values.OfType<GameObject>())
				foreach (Component c in g.components)
					foreach (FieldInfo f in Fields(c.GetType()))
					{
						Object o = f.GetValue(c) as Object;
						if (!ReferenceEquals(o, null) && map.ContainsKey(o)) f.SetValue(c, map[o]);
					}
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (GameObject g in map.Values.OfType<GameObject>()) scene.Add(g);
			if (clone.activeSelf) AwakeAll(clone);
			return clone;
		}

		/// <summary>The instance fields of a component's class and its bases below Object.</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in Fields(c.GetType()))
					if (!f.IsInitOnly) f.SetValue(copy, f.GetValue(c));
				copy.gameObject = g;
				if (copy is MonoBehaviour) { ((MonoBehaviour)copy).awoken = false; ((MonoBehaviour)copy).started = false; }
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
			{
				GameObject cg = Copy(child.gameObject, map);
				cg.transform.parent = g.transform;
				cg.transform.localPosition = child.localPosition;
				cg.transform.localRotation = child.localRotation;
			}
			return g;
		}
	}
}
