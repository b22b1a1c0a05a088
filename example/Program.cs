// The start: plays the engine's part for one mission, as Unity would. It builds the mission scene
// out of the game's own classes, holds Fire1 and runs frames through the stand-in engine, and
// prints what the player sees. The game logic is all in src/.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main()
	{
		StandIn.Reset();
		StandIn.SetLevels(2, "Menu", "Mission Select", "Scene 2 Eliminate", "Scene 3 Eliminate",
			"Scene 4 Eliminate", "Scene 5 Eliminate", "Scene 6 Eliminate");

		new GameObject("CF-FPP", typeof(TouchController));
		GameObject ads = new GameObject("AdmobVNTISInterstitialObject", typeof(AdmobVNTIS_Interstitial));

		// The player: the root turns with the mouse and shakes on each shot; the gun sits under
		// the camera, so that the root is also the gun's grandparent.
		GameObject player = new GameObject("Player", typeof(MouseRotator), typeof(Vibration));
		player.tag = "Player";
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(MouseRotator));
		camera.tag = "MainCamera";
		camera.transform.parent = player.transform;
		GameObject gun = new GameObject("AK47", typeof(Animation), typeof(AudioSource));
		gun.transform.parent = camera.transform;
		Weapon weapon = (Weapon)gun.AddComponent(typeof(Weapon));
		weapon.type = WeaponType.Raycast;

		// Three targets down the gun's line of fire.
		for (int i = 1; i <= 3; i++)
		{
			GameObject target = new GameObject("Target " + i, typeof(BoxCollider), typeof(Health));
			target.tag = "EnemyStand";
			target.transform.position = new Vector3(0, 0, 10 * i);
			target.GetComponent<BoxCollider>().size = new Vector3(3, 3, 1);
		}

		GameObject master = new GameObject("GameMaster", typeof(AudioSource));
		GameMaster game = (GameMaster)master.AddComponent(typeof(GameMaster));
		game.interstitial = ads;
		game.completBGText = new Texture2D(1280, 800);
		game.BackmissionR = new Rect(340, 500, 250, 80);
		game.nextR = new Rect(690, 500, 250, 80);

		Console.WriteLine("Level " + Application.loadedLevel + " (" + Application.loadedLevelName + "), holding Fire1");
		StandIn.Hold("Fire1");
		string shown = null;
		for (int frame = 0; frame < 600; frame++)
		{
			StandIn.Frame(1 / 30f);
			StandIn.Drawn label = StandIn.GUIDrawn.FirstOrDefault(d => d.text != null && d.text.StartsWith(" Target"));
			if (label != null && label.text != shown)
			{
				shown = label.text;
				Console.WriteLine(string.Format("{0,5:F2} s  HUD:{1}   time left {2:F1} s", frame / 30f, shown, game.time));
			}
			if (StandIn.GUIDrawn.Any(d => d.texture == game.completBGText))
			{
				Console.WriteLine("Mission complete menu: \"Select Mission\" and \"Next Mission\"");
				break;
			}
		}
		StandIn.Release("Fire1");

		Console.WriteLine("Unlock key stored: L2 = " + PlayerPrefs.GetInt("L2"));
		Console.WriteLine("Clicking \"Next Mission\"");
		StandIn.Click(game.nextR.x + game.nextR.width / 2, game.nextR.y + game.nextR.height / 2);
		StandIn.Frame(1 / 30f);
		Console.WriteLine("Level loaded: " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
	}
}
