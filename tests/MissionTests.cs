using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : EngineTest
{
	[Fact]
	public void FiringClearsTheMissionAndNextLoadsTheFollowingLevel()
	{
		Mission m = new Mission(2, 2);
		StandIn.Frame(0.02f);
		Assert.Contains(" Target 0/2", Labels);
		StandIn.Hold("Fire1");
		// Runs at most 100 frames of 1/30 s and stops once the mission is complete, so a mission
		// that never clears ends the loop instead of hanging it.
		for (int i = 0; i < 100 && !m.master.isMissionCmplt; i++) StandIn.Frame(1 / 30f);
		Assert.True(m.master.isMissionCmplt);
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
		Mission.ClickAndRun(m.master.nextR);
		// nextR loads index 3, the level after 2.
		Assert.Equal(3, Application.loadedLevel);
	}

	static Texture2D T() { return new Texture2D(1, 1); }
	static bool Drew(Texture t) { return StandIn.GUIDrawn.Any(d => d.texture == t); }
	static void Press(KeyCode k) { StandIn.Hold(k); StandIn.Frame(0.02f); StandIn.Release(k); }
	/// <summary>
	/// Compares all three values at once. Stopped means time scale 0 with touch and weapon
	/// disabled; running means time scale 1 with both enabled.
	/// </summary>
	static void Stopped(Mission m, bool s)
	{
		Assert.Equal(new object[] { s ? 0f : 1f, !s, !s }, new object[] { Time.timeScale, m.touch.enabled, m.weapon.enabled });
	}

	/// <summary>
	/// Each row pairs a level with 50 times its number as the starting time, then gives a stored
	/// MusicOn value, the mute set before the frame and the mute expected after it.
	/// </summary>
	[Theory]
	[InlineData(2, 100, "True", true, false)]
	[InlineData(3, 150, "False", false, true)]
	[InlineData(4, 200, null, true, true)]
	[InlineData(5, 250, null, false, false)]
	[InlineData(6, 300, "True", true, false)]
	public void HudCountsKillsAndTimeFallsFromTheLevelsTime(int level, float start, string music, bool mute, bool muteAfter)
	{
		if (music != null) PlayerPrefs.SetString("MusicOn", music);
		Mission m = new Mission(level, 3);
		GameMaster g = m.master;
		// Only a stored "False" starts the music muted; an unset key leaves it unmuted.
		Assert.Equal(music == "False", g.audio.mute);
		g.audio.mute = mute;
		Texture2D[] hud = { g.healthBarText = T(), g.GunText = T(), g.healthText = T() };
		Object.Destroy(m.targets[0]);
		Time.timeScale = 0.5f;
		// At time scale 0.5 a 1 s frame takes 0.5 off the timer, so level 2 goes from 100 to 99.5.
		// The zero-length frame that follows redraws the HUD without moving the timer.
		StandIn.Frame(1);
		StandIn.Frame(0);
		Assert.Equal(start - 0.5f, g.time);
		Assert.Contains(" Target 1/3", Labels);
		Assert.All(hud, t => Assert.True(Drew(t)));
		// The rows show that "True" unmutes, "False" mutes, and an unset key keeps whatever mute
		// was set.
		Assert.Equal(muteAfter, g.audio.mute);
		Assert.Equal(1, m.ads.requests);
	}

	[Fact]
	public void ClearedMissionStopsPlayAndSelectMissionLoadsLevelOne()
	{
		Mission m = new Mission(3, 1);
		Texture2D bg = m.master.completBGText = T();
		Object.Destroy(m.targets[0]);
		StandIn.Frames(3, 0.02f);
		Assert.True(Drew(bg));
		// Clearing stops play and brings ad requests to two.
		Stopped(m, true);
		Assert.Equal(2, m.ads.requests);
		Mission.ClickAndRun(m.master.BackmissionR);
		Stopped(m, false);
		// BackmissionR loads index 1.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory, InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6)]
	public void ClearingWritesOnlyTheCurrentIndexKey(int level)
	{
		new Mission(level, 0);
		StandIn.Frame(0.02f);
		// With no targets the level clears on the first frame. Of L0 to L8, only the current
		// level's key reads 1.
		Assert.Equal(new[] { level }, Enumerable.Range(0, 9).Where(i => PlayerPrefs.GetInt("L" + i) == 1));
	}

	[Theory, InlineData(false, 0), InlineData(true, 4)]
	public void PauseStopsPlayAndMenuOrRestartLoads(bool restart, int loads)
	{
		Mission m = new Mission(4, 2);
		Texture2D bg = m.master.pauseBGText = T();
		Press(KeyCode.P);
		Assert.True(Drew(bg));
		Stopped(m, true);
		Assert.Equal(3, m.ads.requests);
		Mission.ClickAndRun(restart ? m.master.restartR : m.master.menuR);
		Stopped(m, false);
		// menuR loads index 0, and restartR reloads the current level, 4.
		Assert.Equal(loads, Application.loadedLevel);
		Assert.Empty(StandIn.Scene);
	}

	[Fact]
	public void ResumeReturnsToPlayAndALaterPauseAsksNoAd()
	{
		Mission m = new Mission(2, 2);
		Press(KeyCode.P);
		Mission.ClickAndRun(m.master.resumeR);
		StandIn.Frame(0.02f);
		Stopped(m, false);
		Assert.Contains(" Target 0/2", Labels);
		Press(KeyCode.P);
		Stopped(m, true);
		// The second pause leaves the count at three, so it requested no new ad.
		Assert.Equal(3, m.ads.requests);
	}

	[Fact]
	public void EscapeAsksToQuitNoReturnsAndYesQuits()
	{
		Mission m = new Mission(2, 2);
		Texture2D bg = m.master.QuitBGText = T();
		Press(KeyCode.Escape);
		Assert.True(Drew(bg));
		Stopped(m, true);
		Mission.ClickAndRun(m.master.noR);
		Stopped(m, false);
		Assert.False(m.master.isEscapeClicked || StandIn.QuitAsked);
		Press(KeyCode.Escape);
		Mission.ClickAndRun(m.master.yessR);
		Stopped(m, false);
		Assert.True(StandIn.QuitAsked);
	}

	[Theory, InlineData(false, 0), InlineData(true, 5)]
	public void NegativeHealthEndsTheGameAndTryAgainOrMenuLoads(bool again, int loads)
	{
		Mission m = new Mission(5, 2);
		Texture2D bg = m.master.GameOverBGText = T();
		// A width below zero ends the game within two frames. TryAgainR reloads level 5, and
		// BackMenuR loads index 0.
		m.master.healthR.width = -1;
		StandIn.Frames(2, 0.02f);
		Assert.True(Drew(bg));
		Stopped(m, true);
		Assert.Equal(2, m.ads.requests);
		Mission.ClickAndRun(again ? m.master.TryAgainR : m.master.BackMenuR);
		Stopped(m, false);
		Assert.Equal(loads, Application.loadedLevel);
		Assert.Empty(StandIn.Scene);
	}

	[Fact]
	public void ZeroHealthWidthDoesNotEndTheGame()
	{
		Mission m = new Mission(2, 2);
		// A width of exactly zero is not a game over.
		m.master.healthR.width = 0;
		StandIn.Frame(0.02f);
		Assert.False(m.master.isGameOver);
		Stopped(m, false);
	}
}
