// Stand-in for the RAIN AI package: an AI rig whose working memory keeps named values, and the
// waypoint sets that the scene holds. It does not fly the agent. Not the package itself.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RAIN.Memory
{
	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();
		public void SetItem<T>(string name, T value) { items[name] = value; }
		public T GetItem<T>(string name) { return items.TryGetValue(name, out object v) ? (T)v : default(T); }
	}
}

namespace RAIN.Core
{
	public class AI
	{
		public RAIN.Memory.WorkingMemory WorkingMemory = new RAIN.Memory.WorkingMemory();
	}

	public class AIRig : MonoBehaviour
	{
		public AI AI = new AI();
	}
}

namespace RAIN.Navigation.Waypoints
{
	public class Waypoint
	{
		public Vector3 position;
	}

	/// <summary>A waypoint set in the scene, found by its GameObject's name.</summary>
	public class WaypointSet : MonoBehaviour
	{
		public List<Waypoint> Waypoints = new List<Waypoint>();
	}
}

namespace RAIN.Navigation
{
	public class NavigationManager
	{
		public static readonly NavigationManager Instance = new NavigationManager();

		public Waypoints.WaypointSet GetWaypointSet(string name)
		{
			GameObject holder = GameObject.Find(name);
			return holder == null ? null : holder.GetComponent<Waypoints.WaypointSet>();
		}
	}
}
