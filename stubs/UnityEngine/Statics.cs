// Stand-in for the Unity engine's static services (Time, Application, Input, GUI, Physics, ...):
// plain versions of the members that src/ calls, with no renderer, audio or physics engine behind them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, P, Mouse0, Mouse1 }
	public enum ForceMode { Force, Impulse }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Loads the level at the end of the frame, as the engine does.</summary>
		public static void LoadLevel(int index) { StandIn.levelToLoad = index; }
		/// <summary>
		/// Only sets a flag and logs, whereas Unity closes the running player.
		/// </summary>
		public static void Quit() { StandIn.QuitAsked = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Records the URL, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { StandIn.OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		/// <summary>
		/// An unknown button or axis reads as not held or 0 here, whereas Unity throws for names
		/// not set up in its input manager.
		/// </summary>
		public static bool GetButton(string name) { return StandIn.held.Contains(name); }
		public static bool GetButtonDown(string name) { return StandIn.held.Contains(name) && !StandIn.heldLastFrame.Contains(name); }
		public static bool GetButtonUp(string name) { return !StandIn.held.Contains(name) && StandIn.heldLastFrame.Contains(name); }
		public static float GetAxis(string name) { float v; return StandIn.axes.TryGetValue(name, out v) ? v : 0f; }
	}

	/// <summary>
	/// Values stay in memory for the run only, whereas Unity saves them to disk across sessions.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static string GetString(string key) { string v; return strings.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { strings[key] = value; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>Finds the placeholder file named path (any extension) under Resources/ beside the program.</summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir) || !Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == file || Path.GetFileName(f) == file))
				return null;
			asset = type == typeof(GameObject) ? StandIn.Prefab(file) : (Object)Activator.CreateInstance(type, true);
			asset.name = file;
			return loaded[path] = asset;
		}
	}

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor;
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>True in the frame when the host clicked inside rect, as mapped by matrix.</summary>
		public static bool Button(Rect rect, string text, GUIStyle style)
		{
			if (StandIn.click == null) return false;
			Vector3 a = matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0));
			Vector2 p = StandIn.click.Value;
			return p.x >= Math.Min(a.x, b.x) && p.x < Math.Max(a.x, b.x) && p.y >= Math.Min(a.y, b.y) && p.y < Math.Max(a.y, b.y);
		}
		/// <summary>
		/// Only records label and texture draws, whereas Unity renders them.
		/// </summary>
		public static void Label(Rect rect, string text, GUIStyle style) { StandIn.GUIDrawn.Add(new StandIn.Drawn { rect = rect, text = text }); }
		public static void DrawTexture(Rect rect, Texture texture) { StandIn.GUIDrawn.Add(new StandIn.Drawn { rect = rect, texture = texture }); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { StandIn.GizmosDrawn.Add(string.Format(CultureInfo.InvariantCulture, "sphere {0} {1} {2}", Name(color), center, radius)); }
		public static void DrawLine(Vector3 from, Vector3 to) { StandIn.GizmosDrawn.Add(string.Format(CultureInfo.InvariantCulture, "line {0} {1} {2}", Name(color), from, to)); }
		static string Name(Color c) { return c.Equals(Color.red) ? "red" : c.Equals(Color.yellow) ? "yellow" : string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", c.r, c.g, c.b); }
	}

	public static class Graphics
	{
		/// <summary>No pixels: records the material that the image passes through.</summary>
		public static void Blit(RenderTexture source, RenderTexture destination, Material material) { StandIn.Blits.Add(material); }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public Rigidbody rigidbody
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public static class Physics
	{
		/// <summary>The nearest hit among active objects' box colliders (axis-aligned boxes).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			// Only box colliders take part here, whereas Unity casts against every collider type.
			foreach (GameObject g in StandIn.scene.Where(x => x.activeInHierarchy).ToList())
				foreach (BoxCollider box in g.components.OfType<BoxCollider>())
				{
					// The box is neither scaled nor rotated with its transform, unlike a Unity
					// BoxCollider.
					Vector3 c = g.transform.position + box.center, h = box.size / 2;
					float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
					float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
					float near = float.NegativeInfinity, far = float.PositiveInfinity;
					int axis = -1;
					for (int i = 0; i < 3; i++)
					{
						if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
						float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
						if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (axis < 0 || near < 0 || near > far || near > best) continue;
					best = near;
					float[] n = new float[3];
					n[axis] = d[axis] > 0 ? -1 : 1;
					hit = new RaycastHit { point = ray.origin + ray.direction * near, normal = new Vector3(n[0], n[1], n[2]), collider = box };
				}
			return hit.collider != null;
		}
	}
}
