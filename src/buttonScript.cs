/*
 * Routes in-game UI clicks by control name. Pausing sets Time.timeScale to 0, mutes the tank and
 * camera audio and hides the touch controls. "resume" and the quit dialog's "no" restore time and
 * the pause button. The touch controls come back only once the level's own flag shows play has
 * begun: TankControll.is_stoped in level 1, LeftWayButton.leftture in level 2 and
 * TankMoveLbl2.spwn1 in level 3.
 */
using UnityEngine;

public class buttonScript : MonoBehaviour
{
	public static bool paused;
	
	/// <summary>
	/// These flags are static and keep their values across scene loads, so each load of a scene
	/// with this script clears them.
	/// </summary>
	void Start()
	{
		paused = false;
		TankControll.is_stoped=false;
		LeftWayButton.leftture = false;
		TankMoveLbl2.spwn1 = false;
	}
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
    {
		
        if(control.name == "restart")
        {
			
			// Time.timeScale is global and survives the reload, so a restart from the pause screen
			// would otherwise begin frozen.
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
        }
		if(control.name == "Menu")
		{
			
			// timeScale is not reset here; nextSlider.Start sets it back to 1 when that script
			// loads.
			Application.LoadLevel(0);
		}
		// This uses the same mapping as NextLevel: index 1 loads 2, index 2 loads 3, and other
		// levels stay put.
		if(control.name == "next")
        {
			if(Application.loadedLevel == 1)
			{
				
				Application.LoadLevel(2);
			}
			
			if(Application.loadedLevel == 2)
			{
				
				Application.LoadLevel(3);
			}
        }
		
		if(control.name == "resume")
		{
			Time.timeScale = 1;
			MisionBriefing.notstarted = false;
			paused = false;
			GameObject.Find("Model_Vehicles_Tank").GetComponent<AudioSource>().mute=false;
			GameObject.Find("Main Camera").GetComponent<AudioSource>().mute=false;
			GameObject.Find("paused").GetComponent<dfTextureSprite>().IsVisible = false;
			GameObject.Find("pausebtn").GetComponent<dfButton>().IsVisible = true;
			
			// Level 1 is the only level where resuming also restores the left thumbstick.
			if(Application.loadedLevel == 1)
			{
				
				if(TankControll.is_stoped==true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
					GameObject.Find("Left Thumbstick").GetComponent<dfPanel>().IsVisible = true;
				}
			}
			if(Application.loadedLevel == 2)
			{
				
				if(LeftWayButton.leftture == true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
				}
			}
			if(Application.loadedLevel == 3)
			{
				
				if(TankMoveLbl2.spwn1==true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
				}
			}
			
			
			
		}
		if(control.name == "pausebtn")
		{
			control.IsVisible = false;
			// A zero time scale freezes physics and anything scaled by Time.deltaTime, such as
			// SpawnScriptNew's spawn timers.
			Time.timeScale = 0;
			GameObject.Find("Model_Vehicles_Tank").GetComponent<AudioSource>().mute=true;
			GameObject.Find("Main Camera").GetComponent<AudioSource>().mute=true;
			paused = true;
			
			
			GameObject.Find("paused").GetComponent<dfTextureSprite>().IsVisible = true;
			GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = false;
			GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = false;
			GameObject.Find("Left Thumbstick").GetComponent<dfPanel>().IsVisible = false;
		}
		if(control.name == "yes")
		{
			Application.Quit();
		}
		// Cancel on the quit dialog: restores time and hides the dialog. In levels 1 and 2, when
		// the level's flag is still false, it re-enables TapFire on the main camera instead of the
		// touch controls.
		if(control.name == "no")
		{
			Debug.Log(""+TankControll.is_stoped);
			Time.timeScale = 1;
			paused = false;
			GameObject.Find("quit").GetComponent<dfTextureSprite>().IsVisible = false;
			GameObject.Find("pausebtn").GetComponent<dfButton>().IsVisible = true;
			if(Application.loadedLevel == 1)
			{
				
				if(TankControll.is_stoped==true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
					GameObject.Find("Left Thumbstick").GetComponent<dfPanel>().IsVisible = true;
				
				}else
				{
					GameObject.Find("Main Camera").GetComponent<TapFire>().enabled=true;
				}
			}
			if(Application.loadedLevel == 2)
			{
				
				if(LeftWayButton.leftture == true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
				}else
				{
					GameObject.Find("Main Camera").GetComponent<TapFire>().enabled=true;
				}
			}
			if(Application.loadedLevel == 3)
			{
				
				if(TankMoveLbl2.spwn1==true)
				{
					GameObject.Find("Right Trackpad").GetComponent<dfPanel>().IsVisible = true;
					GameObject.Find("tankFire").GetComponent<dfButton>().IsVisible = true;
				}
				
				
			}
			
			
			
		}
    }
}
