using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts on a cleared stand-in engine, with the game's statics reset.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		StandIn.Reset();
		Weapon.firstShoot = false;
	}

	/// <summary>The labels that the last frame drew.</summary>
	protected static string[] Labels { get { return StandIn.GUIDrawn.Where(d => d.text != null).Select(d => d.text).ToArray(); } }

	protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
}

/// <summary>
/// A mission scene laid out as the game lays it: "CF-FPP", the ad object, a "Player" root with a
/// MouseRotator and a Vibration, its "Main Camera" child and the gun under it, GameMaster with its
/// music, and "EnemyStand" targets with Health and a BoxCollider in the gun's line of fire.
/// </summary>
public class Mission
{
	public GameMaster master;
	public Weapon weapon;
	public AdmobVNTIS_Interstitial ads;
	public TouchController touch;
	public Camera camera;
	public GameObject player;
	public GameObject[] targets;

	public Mission(int level, int targetCount, string gun = "AK47", bool withMaster = true)
	{
		StandIn.SetLevels(level, "Menu", "Select", "Scene 2 Eliminate", "Scene 3 Eliminate", "Scene 4 Eliminate", "Scene 5 Eliminate", "Scene 6 Eliminate", "Scene 7");
		touch = new GameObject("CF-FPP").AddComponent<TouchController>();
		ads = new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		player = new GameObject("Player", typeof(MouseRotator), typeof(Vibration)) { tag = "Player" };
		camera = new GameObject("Main Camera", typeof(MouseRotator)) { tag = "MainCamera" }.AddComponent<Camera>();
		camera.transform.parent = player.transform;
		GameObject gunObject = new GameObject(gun, typeof(Animation), typeof(AudioSource));
		gunObject.transform.parent = camera.transform;
		weapon = gunObject.AddComponent<Weapon>();
		weapon.type = WeaponType.Raycast;
		targets = Enumerable.Range(1, targetCount).Select(i => Target("Target " + i, new Vector3(0, 0, 10 * i))).ToArray();
		if (!withMaster) return;
		master = new GameObject("GameMaster", typeof(AudioSource)).AddComponent<GameMaster>();
		master.interstitial = ads.gameObject;
		master.menuR = new Rect(0, 0, 100, 50);
		master.resumeR = master.yessR = master.TryAgainR = master.BackmissionR = new Rect(200, 0, 100, 50);
		master.restartR = master.noR = master.BackMenuR = master.nextR = new Rect(400, 0, 100, 50);
	}

	public static GameObject Target(string name, Vector3 position)
	{
		GameObject target = new GameObject(name, typeof(BoxCollider), typeof(Health)) { tag = "EnemyStand" };
		target.transform.position = position;
		target.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		return target;
	}

	/// <summary>Clicks the middle of a GUI button's rect in the next frame, and runs it.</summary>
	public static void ClickAndRun(Rect r)
	{
		StandIn.Click(r.x + r.width / 2, r.y + r.height / 2);
		StandIn.Frame(0.02f);
	}
}
