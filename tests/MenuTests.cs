/*
 * Checks the menu and pause scripts built on df GUI controls. S attaches a script beside a
 * dfButton and fills each public dfControl field with a hidden control whose tween group holds
 * four tweens. K clicks the button, Tw and Vis read back tween and visibility state, and Run steps
 * one frame before checking Application.loadedLevel.
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	static T S<T>(string n, T like = null) where T : Component
	{
		T s = Add<dfButton>(n).gameObject.AddComponent<T>();
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType.IsSubclassOf(typeof(dfControl)))
			{
				var c = (dfControl)new GameObject(f.Name).AddComponent(f.FieldType);
				c.IsVisible = false;
				var g = c.gameObject.AddComponent<dfTweenGroup>();
				for (int i = 0; i < 4; i++) g.Tweens.Add(c.gameObject.AddComponent<dfTweenVector3>());
				// When like is given, the new script takes like's controls, so both scripts drive
				// the same objects; fresh controls are still created either way.
				f.SetValue(s, like ? f.GetValue(like) : c);
			}
		return s;
	}
	static dfButton B(Component s) { return s.GetComponent<dfButton>(); }
	static void K(Component s) { StandIn.Click(B(s)); }
	static bool Tw(dfControl c, int i = 0) { return c.GetComponent<dfTweenGroup>().Tweens[i].IsPlaying; }
	static bool Vis(string n) { return GameObject.Find(n).GetComponent<dfControl>().IsVisible; }
	static bool Mute(string n) { return GameObject.Find(n).GetComponent<AudioSource>().mute; }
	static void Hit(string n) { StandIn.Click(GameObject.Find(n).GetComponent<dfControl>()); }
	static void Run(int to, float t = .02f) { StandIn.Frame(t); Assert.Equal(to, Application.loadedLevel); }

	[Fact]
	public void PlayOpensLevelSelectionOnceAsItsButtonIsDisabled()
	{
		var p = S<Play>("play");
		p.tex = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		p.on.IsVisible = p.off.IsVisible = p.title.IsVisible = p.playbutttons.IsVisible = true;
		K(p);
		// One click hides the title menu, shows the level buttons, plays tween 2 of lvl1 and
		// disables the button, so the second click changes nothing.
		Assert.False(B(p).IsEnabled || p.on.IsVisible || p.off.IsVisible || p.title.IsVisible || p.playbutttons.IsVisible);
		Assert.True(p.lvl1.IsVisible && p.lvl2.IsVisible && p.lvl3.IsVisible && p.next.IsVisible && p.lbl.IsVisible && Tw(p.lvl1, 2));
		Assert.Same(p.tex[1], p.main.Texture);
		p.lvl1.IsVisible = false;
		K(p);
		Assert.False(p.lvl1.IsVisible);
	}

	[Fact]
	public void SliderPagesForwardAndBack()
	{
		var p = S<nextSlider>("previos");
		var n = S("next", p);
		n.prev = B(p);
		B(p).IsVisible = false;
		nextSlider.count = 3;
		Time.timeScale = 0;
		StandIn.Frame(.02f);
		// The first frame resets count to 1 and the time scale to 1 from the 3 and 0 set above.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, nextSlider.count);
		K(n);
		Assert.True(B(p).IsVisible && Tw(n.one) && Tw(n.two) && !Tw(n.three));
		K(n); K(n);
		// Three forward clicks starting from 1 leave count at 3, its upper end.
		Assert.Equal(3, nextSlider.count);
		Assert.True(Tw(n.three) && Tw(n.two, 1));
		K(p); K(p);
		Assert.True(Tw(n.three, 1) && Tw(n.two, 3));
		StandIn.Frame(.3f);
		// After two back clicks, count is still 3 at 0.3 s and 2 at 0.6 s; a third back click
		// makes it 1 at once and hides the back button.
		Assert.Equal(3, nextSlider.count);
		StandIn.Frame(.3f);
		Assert.Equal(2, nextSlider.count);
		K(p);
		Assert.True(Tw(n.two, 2) && Tw(n.one, 1) && !B(p).IsVisible);
		Assert.Equal(1, nextSlider.count);
	}

	[Fact]
	public void PlayStartLoadsTheSlidersPageAfterThreeSeconds()
	{
		nextSlider.count = 2;
		var p = S<playStart>("go");
		K(p);
		Assert.True(p.one.IsVisible && p.two.IsVisible && Tw(p.one) && Tw(p.two) && !B(p).IsVisible);
		// Nothing loads at 2.9 s; by 3.1 s the level given by nextSlider.count, here 2, is loaded
		// and the loading label is shown.
		Run(0, 2.9f);
		Assert.False(p.loading.IsVisible);
		Run(2, .2f);
		Assert.True(p.loading.IsVisible);
	}

	[Fact]
	public void LevelSelectLoadsTheNamedLevel()
	{
		// The button object's name, 1 to 3, is the level it loads.
		for (int l = 1; l < 4; l++) { K(S<LevelSelect>("" + l)); Run(l); }
	}

	[Fact]
	public void NextLoadsOneLevelAClick()
	{
		for (int l = 1; l < 3; l++)
		{
			// From level l, both NextLevel and the buttonScript named next load l + 1.
			StandIn.SetLevels(l);
			K(S<NextLevel>("x"));
			Run(l + 1);
			StandIn.SetLevels(l);
			K(S<buttonScript>("next"));
			Run(l + 1);
		}
	}

	[Fact]
	public void SoundsChoiceMutesTheMission()
	{
		var s = S<Sounds>("sound");
		K(s);
		Assert.True(s.on.IsVisible && s.off.IsVisible && Tw(s.on) && Tw(s.off) && s.on.ZOrder == 4 && s.off.ZOrder == 4);
		K(S<Sounds>("more"));
		Assert.Contains("developer?id=", StandIn.OpenedURLs[0]);
		// For each choice a fresh Mission fires for four frames: Off mutes the master audio and
		// keeps the fire sound from playing, and On does the reverse; loading level 0 ends each
		// round.
		foreach (bool on in new[] { false, true })
		{
			K(S<Sounds>(on ? "On" : "Off"));
			Assert.Equal(on, Sounds.sound);
			var m = new Mission(2, 3);
			m.weapon.fireSound = new AudioClip();
			Weapon.firstShoot = false;
			StandIn.Hold("Fire1");
			StandIn.Frames(4, .05f);
			Assert.True(Weapon.firstShoot);
			Assert.Equal(!on, m.master.audio.mute);
			Assert.Equal(on, m.weapon.audio.played.Contains(m.weapon.fireSound));
			Application.LoadLevel(0);
			Run(0);
		}
	}

	static void Lvl(int l)
	{
		StandIn.SetLevels(l);
		Add<AudioSource>("Model_Vehicles_Tank");
		Add<AudioSource>("Main Camera").gameObject.AddComponent<TapFire>().enabled = false;
		Add<dfTextureSprite>("paused").IsVisible = false;
		Add<dfTextureSprite>("quit");
		Add<dfPanel>("Right Trackpad"); Add<dfButton>("tankFire"); Add<dfPanel>("Left Thumbstick");
		foreach (var n in "pausebtn resume restart Menu yes no".Split(' ')) S<buttonScript>(n);
		StandIn.Frame(.02f);
	}

	[Fact]
	public void ButtonScriptPausesResumesAndLeaves()
	{
		for (int l = 1; l < 4; l++)
		{
			TankControll.is_stoped = LeftWayButton.leftture = TankMoveLbl2.spwn1 = buttonScript.paused = true;
			Lvl(l);
			// Loading the level clears all four flags that were set true above.
			Assert.False(TankControll.is_stoped || LeftWayButton.leftture || TankMoveLbl2.spwn1 || buttonScript.paused);
			TankControll.is_stoped = l == 1; LeftWayButton.leftture = l == 2; TankMoveLbl2.spwn1 = l == 3;
			foreach (var back in new[] { "resume", "no" })
			{
				Hit("pausebtn");
				Assert.True(Time.timeScale == 0 && buttonScript.paused && Mute("Model_Vehicles_Tank") && Mute("Main Camera") && Vis("paused"));
				Assert.False(Vis("pausebtn") || Vis("Right Trackpad") || Vis("tankFire") || Vis("Left Thumbstick"));
				Hit(back);
				Assert.True(Time.timeScale == 1 && !buttonScript.paused && Vis("pausebtn") && Vis("Right Trackpad") && Vis("tankFire"));
				// The left thumbstick comes back only on level 1, the one level where is_stoped
				// was set.
				Assert.Equal(l == 1, Vis("Left Thumbstick"));
			}
			Assert.False(Vis("quit"));
			Hit("pausebtn");
			TankControll.is_stoped = LeftWayButton.leftture = TankMoveLbl2.spwn1 = false;
			Hit("no");
			Assert.False(Vis("tankFire"));
			// With every flag cleared, choosing no hides tankFire and must re-enable TapFire on
			// levels 1 and 2 only.
			Assert.Equal(l < 3, GameObject.Find("Main Camera").GetComponent<TapFire>().enabled);
			Hit("yes");
			Assert.True(StandIn.QuitAsked);
			Hit("pausebtn");
			Hit("restart");
			Run(l);
			// Restart reloads level l with an empty scene and a time scale of 1, so the level is
			// rebuilt before Menu is pressed.
			Assert.Empty(StandIn.Scene);
			Assert.Equal(1f, Time.timeScale);
			Lvl(l);
			Hit("Menu");
			Run(0);
		}
	}

	[Fact]
	public void LeftWayHandsOverToTheJoystick()
	{
		var s = S<LeftWayButton>("left");
		var tap = Add<TapFire>("Main Camera");
		s.button.IsVisible = ChangeWaypoint.left = true;
		LeftWayButton.leftture = false;
		K(s);
		Assert.True(s.joystick.IsVisible && s.fire.IsVisible && s.pause.IsVisible && LeftWayButton.leftture);
		// The click hands control to the joystick; it also clears ChangeWaypoint.left and disables
		// TapFire on Main Camera.
		Assert.False(B(s).IsVisible || s.button.IsVisible || ChangeWaypoint.left || tap.enabled);
	}

	[Fact]
	public void RightWayShowsPause()
	{
		var s = S<RightWayButton>("right");
		s.button.IsVisible = ChangeWaypoint.left = true;
		RightWayButton.rightTure = false;
		K(s);
		Assert.True(s.pause.IsVisible && RightWayButton.rightTure);
		Assert.False(B(s).IsVisible || s.button.IsVisible || ChangeWaypoint.left);
	}

	[Fact]
	public void StopAnimPutsTheCameraAtTheFightPoint()
	{
		var cam = Add<Animation>("Main Camera");
		cam.Play("intro");
		var pt = new GameObject("FightPointCamera").transform;
		pt.position = new Vector3(1, 2, 3);
		pt.rotation = Quaternion.Euler(0, 90, 0);
		StopAnim.is_started = true;
		var s = S<StopAnim>("skip");
		StandIn.Frame(.02f);
		// The first frame clears is_started; the click then stops intro, copies FightPointCamera's
		// pose onto the camera and sets the flag again.
		Assert.False(StopAnim.is_started);
		K(s);
		Assert.False(B(s).IsVisible || cam.IsPlaying("intro"));
		Assert.Equal(pt.position, cam.transform.position);
		Assert.Equal(pt.rotation, cam.transform.rotation);
		Assert.True(StopAnim.is_started);
	}
}
