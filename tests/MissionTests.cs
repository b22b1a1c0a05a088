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
		for (int i = 0; i < 100 && !m.master.isMissionCmplt; i++) StandIn.Frame(1 / 30f);
		Assert.True(m.master.isMissionCmplt);
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
		Mission.ClickAndRun(m.master.nextR);
		Assert.Equal(3, Application.loadedLevel);
	}
}
