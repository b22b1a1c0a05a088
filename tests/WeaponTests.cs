/*
 * Exercises Weapon on mission scenes built without a GameMaster. Results are read from target
 * Health, prefab clones in StandIn.Scene, the laser_beam LineRenderer and the GUI draw list. Make
 * resets the engine and builds a fresh scene, so one test can call it again to switch guns. F
 * steps frames of 0.25 s, one shot's interval at rateOfFire 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : EngineTest
{
	/// <summary>
	/// Counts the GotHit and AnimateHit messages that reach a target.
	/// </summary>
	class Hits : MonoBehaviour { public int got, anim; void GotHit() { got++; } void AnimateHit() { anim++; } }

	Mission m; Weapon w; Health h;
	void Make(string gun = "AK47")
	{
		StandIn.Reset();
		m = new Mission(2, 1, gun, withMaster: false); w = m.weapon; w.rateOfFire = 4; w.power = 1;
		h = m.targets[0].GetComponent<Health>(); h.health = 1000;
	}
	/// <summary>
	/// With power 1 each bullet takes one of the target's 1000 health, so the damage taken equals
	/// the number of hits.
	/// </summary>
	int Shots { get { return 1000 - (int)h.health; } }
	float Speed { get { return m.player.GetComponent<MouseRotator>().rotationSpeed; } }
	/// <summary>
	/// The scope overlay is the scope texture drawn at 1280 by 800.
	/// </summary>
	bool Scoped { get { return StandIn.GUIDrawn.Any(d => d.texture == w.scopeTex && d.rect.width == 1280 && d.rect.height == 800); } }
	LineRenderer Line { get { return StandIn.Scene.First(g => g.name == "laser_beam").GetComponent<LineRenderer>(); } }
	static void F(int n = 1) { StandIn.Frames(n, .25f); }
	static GameObject[] C(string name) { return StandIn.Scene.Where(g => g.name == name + "(Clone)").ToArray(); }
	static bool Near(Vector3 a, float x, float y, float z) { return Vector3.Distance(a, new Vector3(x, y, z)) < 1e-3f; }
	/// <summary>
	/// Holds the right mouse button for one 0.1 s frame, then releases it over another, so each
	/// call is a single press.
	/// </summary>
	static void Toggle() { StandIn.Hold(KeyCode.Mouse1); StandIn.Frame(.1f); StandIn.Release(KeyCode.Mouse1); StandIn.Frame(.1f); }

	[Fact]
	public void RaycastShotHitsTheTargetWithEveryEffect()
	{
		Make();
		GameObject t = m.targets[0];
		t.AddComponent<Animator>(); t.AddComponent<enemyHit>(); t.AddComponent<HeliHit>().enabled = false;
		Hits hits = t.AddComponent<Hits>(); Rigidbody body = t.AddComponent<Rigidbody>();
		w.shotPerRound = 2; w.fireSound = new AudioClip();
		w.hitEffects[0] = StandIn.Prefab("spark"); w.muzzleEffects[0] = StandIn.Prefab("flash");
		w.spitShells = true; w.shell = StandIn.Prefab("shell"); w.shell.AddComponent<Rigidbody>(); w.shellSpitPosition = w.transform;
		w.bulletHoleGroups.Add(new SmartBulletHoleGroup { tag = "EnemyStand", physicMaterial = new PhysicMaterial(), bulletHole = StandIn.Prefab("hole") });
		w.defaultBulletHoles.Add(StandIn.Prefab("plain"));
		StandIn.Hold("Fire1"); F();
		// One frame fires one round of two bullets. Each bullet counts once on health, on the
		// disabled HeliHit and on both messages.
		Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Shots, t.GetComponent<HeliHit>().bullets, hits.got, hits.anim });
		Assert.True(t.GetComponent<Animator>().GetBool("dead"));
		// Holes and sparks come once per bullet; the muzzle flash and the shell come once per
		// round.
		Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { C("hole").Length, C("spark").Length, C("flash").Length, C("shell").Length });
		// Spread keeps both holes within 1.1 of the aim line, inside the target's 4 by 4 face.
		Assert.All(C("hole"), g => Assert.True(System.Math.Abs(g.transform.position.x) < 1.1f && System.Math.Abs(g.transform.position.y) < 1.1f));
		Assert.InRange(body.force.z, 19.7f, 20.01f);
		Assert.True(C("shell")[0].rigidbody.force.x >= 1);
		// Recoil pushes the gun back to between -0.3 and -0.1 on z, and the shot moves the player
		// away from the origin.
		Assert.InRange(w.transform.localPosition.z, -.3f, -.1f);
		Assert.NotEqual(0f, m.player.transform.localPosition.magnitude);
		Assert.True(w.animation.IsPlaying("Single_Shot") && w.animation["Single_Shot"].speed == 3);
		Assert.Equal(new[] { w.fireSound }, w.audio.played);
		// In Physic_Material mode the second round lays two default holes. With Sound at 1 it
		// plays no second fire sound.
		w.bhSystem = BulletHoleSystem.Physic_Material; PlayerPrefs.SetInt("Sound", 1); F();
		Assert.Equal(new[] { 4, 2 }, new[] { Shots, C("plain").Length });
		Assert.Single(w.audio.played);
	}

	[Fact]
	public void FullAutoFiresAtItsRateUpToTheBurstThenPauses()
	{
		Make(); w.burstPause = .5f; StandIn.Hold("Fire1");
		// Firing every other 0.125 s frame gives three shots in 0.75 s. After that, the 0.5 s
		// burst pause keeps the next three frames silent, and the tenth frame fires the fourth
		// shot.
		StandIn.Frames(6, .125f); Assert.Equal(3, Shots);
		StandIn.Frames(3, .125f); Assert.Equal(3, Shots);
		StandIn.Frame(.125f); Assert.Equal(4, Shots);
	}

	[Fact]
	public void SemiAutomaticFiresAgainOnlyAfterARelease()
	{
		// Holding the trigger for three frames fires only once.
		Make(); w.auto = Auto.Semi; StandIn.Hold("Fire1"); F(3);
		Assert.Equal(1, Shots);
		StandIn.Release("Fire1"); F(); StandIn.Hold("Fire1"); F();
		Assert.Equal(2, Shots);
	}

	[Fact]
	public void EmptyMagazineOrReloadRefillsAfterADelayWithAnimationAndSound()
	{
		// The magazine holds three rounds. burstRate 9 keeps the burst pause out of the count.
		Make(); w.ammoCapacity = 3; w.burstRate = 9; w.reloadTime = .5f; w.reloadSound = new AudioClip();
		StandIn.Hold("Fire1"); F(3);
		Assert.True(Shots == 3 && w.animation.IsPlaying("Reload"));
		// During the 0.5 s reload no shot lands. Six frames after it, the total reaches 7.
		F(2); Assert.Equal(3, Shots);
		F(6); Assert.Equal(7, Shots);
		// Pressing Reload with a round left fires shot 8, then starts a reload. Each of the two
		// reloads plays the reload sound.
		PlayerPrefs.SetInt("Sound", 1); StandIn.Hold("Reload"); F();
		Assert.True(Shots == 8 && w.animation.IsPlaying("Reload"));
		F(2); Assert.Equal(8, Shots);
		F(3); Assert.Equal(11, Shots);
		Assert.Equal(2, w.audio.played.Count(c => c == w.reloadSound));
	}

	[Fact]
	public void ProjectileGunLaunchesShotPerRoundProjectilesAtItsSpawnSpot()
	{
		Make(); w.type = WeaponType.Projectile; w.shotPerRound = 2; w.projectile = StandIn.Prefab("rocket");
		w.projectileSpawnSpot = new GameObject("spot").transform; w.projectileSpawnSpot.position = new Vector3(1, 2, 3);
		StandIn.Hold("Fire1"); F();
		Assert.Equal(2, C("rocket").Length);
		Assert.All(C("rocket"), g => Assert.True(Near(g.transform.position, 1, 2, 3)));
	}

	[Fact]
	public void BeamReflectsUpToItsLimitOnlyOffTheReflectionMaterialAndBurns()
	{
		// The back target sits 20 units behind the front one.
		Make(); w.type = WeaponType.Beam; w.maxReflections = 3;
		GameObject back = Mission.Target("Back", new Vector3(0, 0, -10));
		StandIn.Hold("Fire1"); F();
		Assert.Equal(4, Line.positionCount);
		// The beam hits the front face at z 9.5, reflects to the back face at -9.5 and returns to
		// 9.5. That makes four points, two burns on the front target (1000 to 998) and one on the
		// back (to 99).
		Assert.True(Near(Line.GetPosition(0), 0, 0, 0) && Near(Line.GetPosition(2), 0, 0, -9.5f) && Near(Line.GetPosition(3), 0, 0, 9.5f));
		Assert.Equal(new[] { 998f, 99f }, new[] { h.health, back.GetComponent<Health>().health });
		w.reflectionMaterial = new Material(null);
		m.targets[0].AddComponent<MeshRenderer>().sharedMaterial = w.reflectionMaterial;
		F();
		// Once the front target has the reflection material, the back target, which lacks it, ends
		// the beam at three points.
		Assert.Equal(3, Line.positionCount);
		back.AddComponent<MeshRenderer>();
		F();
		Assert.Equal(3, Line.positionCount);
	}

	[Fact]
	public void BeamOverheatLocksUntilHalfCooledAndReleaseDropsBeamAndHeat()
	{
		Make(); w.type = WeaponType.Beam;
		string s = "";
		foreach (char c in "HHRRHHHHHHHH")
		{
			if (c == 'H') StandIn.Hold("Fire1"); else StandIn.Release("Fire1");
			F(); s += StandIn.Scene.Any(g => g.name == "laser_beam") ? 1 : 0;
		}
		// Four held frames overheat the beam, and it stays off for two frames. Releasing after the
		// first two frames drops the beam and its heat, which is why the next run lasts four
		// frames before locking.
		Assert.Equal("110011110011", s);
	}

	[Fact]
	public void BeamThatMissesEndsRangeAlongItsForwardFromItsStart()
	{
		Make(); w.type = WeaponType.Beam; w.range = 50;
		// A 90 degree yaw points forward along +x, so a 50 unit miss ends at (55, 1, -3).
		m.player.transform.position = new Vector3(5, 1, -3); m.player.transform.rotation = Quaternion.Euler(0, 90, 0);
		StandIn.Hold("Fire1"); F();
		Assert.Equal(2, Line.positionCount);
		Assert.True(Near(Line.GetPosition(0), 5, 1, -3) && Near(Line.GetPosition(1), 55, 1, -3));
	}

	[Fact]
	public void Mouse1TogglesEachScopedGunsZoomAndOtherGunsStayUnzoomed()
	{
		Make("M4");
		GameObject model = new GameObject("M4_model"); model.transform.parent = w.transform;
		new GameObject("ACOG Sight").transform.parent = model.transform;
		new GameObject("M4A1_Sopmod_Iron_Sight").transform.parent = model.transform;
		Toggle();
		// The M4 with an ACOG sight zooms to 20 at rotation speed 0.6 with the scope overlay, and
		// hides the iron sight.
		Assert.True(m.camera.fieldOfView == 20 && Speed == .6f && Scoped && GameObject.Find("ACOG Sight") && !GameObject.Find("M4A1_Sopmod_Iron_Sight"));
		Toggle();
		Assert.True(m.camera.fieldOfView == 50 && Speed == 3 && !Scoped);
		Make();
		Toggle();
		// The AK47 eases its zoom: 42.5 after one frame, settling at 25, then back to 50 on the
		// second press.
		Assert.True(w.animation.IsPlaying("Zoom_In") && m.camera.fieldOfView == 42.5f && Speed == 1);
		StandIn.Frames(20, .1f); Assert.InRange(m.camera.fieldOfView, 25f, 25.01f);
		Toggle(); Assert.True(w.animation.IsPlaying("Zoom_Out"));
		StandIn.Frames(20, .1f); Assert.True(m.camera.fieldOfView > 49.99f && Speed == 3);
		Toggle(); StandIn.Hold("Reload"); StandIn.Frames(2, .1f);
		// Reload still plays while zoomed.
		Assert.True(w.animation.IsPlaying("Reload"));
		Make("MK11_anim"); Toggle(); StandIn.Frames(20, .1f);
		// The MK11 zooms to 5 with near clip 1.5 and speed 0.3.
		Assert.True(m.camera.fieldOfView < 5.01f && m.camera.nearClipPlane == 1.5f && Speed == .3f && Scoped);
		Make("Shotgun"); m.player.GetComponent<MouseRotator>().rotationSpeed = 1; Toggle();
		// The shotgun never zooms, and a toggle resets the rotation speed to 3 even from 1.
		Assert.True(m.camera.fieldOfView == 50 && m.camera.nearClipPlane == .01f && Speed == 3 && !Scoped);
	}

	[Fact]
	public void CrosshairBarsGapWidensAsShotsSpendAccuracy()
	{
		Make(); w.accuracyRecoverRate = 2; w.accuracyDropPerShot = 20;
		// At rest each bar sits 10 from the center; after two shots it sits 18.
		F(); Assert.All(Gaps(), g => Assert.InRange(g, 10f, 10.01f));
		StandIn.Hold("Fire1"); F(2); Assert.All(Gaps(), g => Assert.InRange(g, 17.99f, 18.01f));
	}

	float[] Gaps()
	{
		Rect[] r = StandIn.GUIDrawn.Where(d => d.texture == w.crosshairTexture).Select(d => d.rect).ToArray();
		// Measures each bar's inner edge from the screen center at (640, 400): the left bar's
		// right edge, the right bar's left edge, the top bar's bottom and the bottom bar's top.
		return new[] { 640 - r[0].x - r[0].width, r[1].x - 640, 400 - r[2].y - r[2].height, r[3].y - 400 };
	}
}
