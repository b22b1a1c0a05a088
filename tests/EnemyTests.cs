/*
 * Exercises the helicopter, spawner and enemy-activation scripts. Each test builds the objects and
 * fields a script reads, steps StandIn frames or sends messages such as OnCollisionEnter and
 * UpdateKilled, and then checks clones counted by name, RAIN working-memory flags,
 * GameMaster.totalTargets and which objects are active.
 */
using System.Linq;
using RAIN.Core;
using RAIN.Navigation.Waypoints;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
	/// <summary>
	/// Returned disabled; the tests set totalTargets and isPausedClicked on it by hand.
	/// </summary>
	static GameMaster Master() { var m = new GameObject("GameMaster", typeof(AudioSource)).AddComponent<GameMaster>(); m.enabled = false; return m; }
	static int Count(string n) { return StandIn.Scene.Count(g => g.name == n); }
	static bool Mem(GameObject g, string k) { return g.GetComponent<AIRig>().AI.WorkingMemory.GetItem<bool>(k); }
	static GameObject Off(string n) { var g = new GameObject(n); g.SetActive(false); return g; }
	static bool On(params string[] n) { return n.All(x => GameObject.Find(x) != null); }

	[Fact]
	public void HeliDropsCommandosOnceOnWaypoint4()
	{
		GameMaster gm = Master();
		gm.totalTargets = 3;
		var route = Add<WaypointSet>("Mi24Route");
		for (int i = 0; i < 5; i++) route.Waypoints.Add(new Waypoint { position = new Vector3(10 * i, 5, 0) });
		HeliAi h = Add<HeliAi>("Mi24");
		h.gameObject.AddComponent<AIRig>();
		string[] c = Enumerable.Range(1, 6).Select(i => "commando" + i).ToArray();
		foreach (string n in c) typeof(HeliAi).GetField(n).SetValue(h, new GameObject(n));
		StandIn.Frame(0.02f);
		Assert.False(On(c[0]) || Mem(h.gameObject, "Base"));
		// Waypoint 4 sits at (40,5,0). Parked within about 0.6 of it for five frames, the
		// helicopter must drop all six commandos exactly once, leaving one sand, one dust and
		// totalTargets grown from 3 to 9.
		h.transform.position = new Vector3(40.4f, 4.6f, -0.3f);
		StandIn.Frames(5, 0.02f);
		Assert.True(Mem(h.gameObject, "Base") && On(c));
		Assert.Equal(new[] { 1, 1, 9 }, new[] { Count("sand(Clone)"), Count("dust(Clone)"), gm.totalTargets });
	}

	static void Hit(HeliHit h, string tag)
	{
		GameObject b = StandIn.Prefab("b");
		b.tag = tag;
		h.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b.AddComponent<BoxCollider>() });
	}

	[Fact]
	public void HeliCountsHitsWakesGunnersAndFalls()
	{
		Mission m = new Mission(2, 1);
		GameObject heli = m.targets[0];
		heli.GetComponent<Health>().health = 1e6f;
		heli.AddComponent<AIRig>();
		Rigidbody rb = heli.AddComponent<Rigidbody>();
		rb.useGravity = false;
		HeliHit h = heli.AddComponent<HeliHit>();
		h.target6 = new GameObject("t6");
		h.target6.transform.position = new Vector3(0, 0, 100);
		h.point1 = new GameObject("p1", typeof(HeliShoot));
		h.point2 = new GameObject("p2", typeof(HeliShoot));
		h.point1.GetComponent<HeliShoot>().enabled = h.point2.GetComponent<HeliShoot>().enabled = false;
		h.BigExplosion = StandIn.Prefab("BigExplosion");
		StandIn.Frame(0.02f);
		Hit(h, "Untagged");
		Hit(h, "Bullet");
		StandIn.Frame(0.02f);
		// Only the Bullet-tagged hit counts, and firstHit stays false until totalTargets is raised
		// to 6.
		Assert.False(h.bullets != 1 || Mem(heli, "firstHit"));
		m.master.totalTargets = 6;
		StandIn.Frames(2, 0.02f);
		Assert.True(Mem(heli, "firstHit"));
		m.master.totalTargets = 1;
		StandIn.Frame(0.02f);
		heli.GetComponent<AIRig>().AI.WorkingMemory.SetItem("firstHit", false);
		StandIn.Hold("Fire1");
		// Fire1 is held for at most 20 frames of 0.05 s, until a second bullet is counted; that
		// sets firstHit again, while the distant target6 leaves targetGot false.
		for (int i = 0; i < 20 && h.bullets < 2; i++) StandIn.Frame(0.05f);
		StandIn.Release("Fire1");
		Assert.True(h.bullets == 2 && Mem(heli, "firstHit") && !Mem(heli, "targetGot"));
		h.target6.transform.position = new Vector3(0, 5, 15);
		StandIn.Frame(0.02f);
		Assert.True(Mem(heli, "targetGot") && h.point1.GetComponent<HeliShoot>().Helifire && h.point2.GetComponent<HeliShoot>().Helifire);
		while (h.bullets < 20) Hit(h, "Bullet");
		StandIn.Frame(0.1f);
		// The twentieth bullet gives one BigExplosion and turns gravity on; the helicopter still
		// exists 0.45 s later and is gone by 0.55 s.
		Assert.True(Count("BigExplosion(Clone)") == 1 && rb.useGravity);
		StandIn.Frame(0.35f);
		Assert.True(heli && Count("BigExplosion(Clone)") == 1);
		StandIn.Frame(0.1f);
		Assert.False(heli);
	}

	[Fact]
	public void HeliGunFiresAtPlayerEveryTenthFrameUnlessPaused()
	{
		GameMaster gm = Master();
		GameObject body = new GameObject("Mi24"), player = new GameObject("Player");
		player.transform.position = new Vector3(30, 0, 40);
		HeliShoot s = Add<HeliShoot>("gun");
		s.transform.parent = body.transform;
		s.Enemy = body;
		s.Player = player;
		s.bomb = StandIn.Prefab("bomb").AddComponent<Rigidbody>();
		s.Helifire = true;
		StandIn.Frames(10, 0.02f);
		Assert.Equal(0, Count("bomb(Clone)"));
		StandIn.Frame(0.02f);
		Rigidbody shot = GameObject.Find("bomb(Clone)").GetComponent<Rigidbody>();
		// The player lies along (0.6,0,0.8) from the gun, so the bomb leaves at speed 100 toward
		// it and the body turns to face it; the shot comes on the eleventh frame.
		Assert.True((shot.velocity - new Vector3(60, 0, 80)).magnitude < 0.01f && Count("Muzzle(Clone)") == 1);
		Assert.True((body.transform.forward - new Vector3(0.6f, 0, 0.8f)).magnitude < 0.01f);
		gm.isPausedClicked = true;
		StandIn.Frames(10, 0.02f);
		Assert.Equal(1, Count("bomb(Clone)"));
		gm.isPausedClicked = false;
		StandIn.Frames(10, 0.02f);
		Assert.Equal(2, Count("bomb(Clone)"));
	}

	static SpawnScriptNew Spawner(string scene)
	{
		StandIn.SetLevels(0, scene);
		SpawnScriptNew s = Add<SpawnScriptNew>("Spawner");
		s.objectToSpawn = StandIn.Prefab("enemy");
		return s;
	}

	[Fact]
	public void SpawnerRunsSingleRunsAndGroupWavesBySceneAndKills()
	{
		SpawnScriptNew s = Spawner("Scene 3 Eliminate");
		s.TogSingle = true;
		StandIn.Frame(0.02f);
		var au = s.GetComponent<AudioSource>();
		// After the first frame, steps of 2, 1.5, 0.5 and 2 s give counts of 1, 1, 2 and 2: the
		// second enemy appears only once 4 s have passed.
		int[] counts = new[] { 2, 1.5f, 0.5f, 2 }.Select(t => { StandIn.Frame(t); return Count("enemy(Clone)"); }).ToArray();
		Assert.Equal(new[] { 1, 1, 2, 2 }, counts);
		for (int i = 0; i < 5; i++) s.gameObject.SendMessage("UpdateKilled");
		Assert.False(s.TogGroup);
		// The sixth kill, not the fifth, switches to group waves and plays a second sound.
		s.gameObject.SendMessage("UpdateKilled");
		Assert.True(s.TogGroup && au.played.Count == 2);
		StandIn.Frame(6);
		StandIn.Frames(4, 2);
		Assert.Equal(5, Count("enemy(Clone)"));
		s.Defend = true;
		PlayerPrefs.SetInt("Sound", 1);
		s.gameObject.SendMessage("UpdateKilled");
		// With Defend set, a further kill neither leaves group mode nor plays another sound, even
		// with Sound saved as 1.
		Assert.True(s.TogGroup && au.played.Count == 2);
	}

	[Fact]
	public void SceneOutsideTheTableSpawnsNothingFromAGroupTick()
	{
		SpawnScriptNew s = Spawner("Scene 7");
		s.TogGroup = true;
		StandIn.Frames(600, 0.02f);
		// Scene 7 has no row in the spawner's table: 12 s of group ticks leave AmountGroup at 2
		// and spawn nothing.
		Assert.True(s.AmountGroup == 2 && Count("enemy(Clone)") == 0);
	}

	[Fact]
	public void RightWayActivatesSpawnersAndSoldier()
	{
		RightWayButton.rightTure = true;
		InstatiateEnemy e = Add<InstatiateEnemy>("ie");
		e.spawner1 = Off("s1"); e.spawner2 = Off("s2"); e.spawner3 = Off("s3"); e.soldier1 = Off("so");
		StandIn.Frames(2, 0.02f);
		// The flag set before the first frame must not activate anything; only setting it again
		// after the component has run does.
		Assert.False(On("s1") || On("s2") || On("s3") || On("so"));
		RightWayButton.rightTure = true;
		StandIn.Frame(0.02f);
		Assert.True(On("s1", "s2", "s3", "so"));
	}
}
