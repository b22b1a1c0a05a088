/*
 * Handles sound-menu clicks by control name. "sound" reveals and slides in the On/Off buttons.
 * "On" and "Off" set the static sound flag and save it to PlayerPrefs, and "more" opens an
 * external page.
 */
using System;
using UnityEngine;

public class Sounds : MonoBehaviour
{
	public dfButton on;
	public dfButton off;
    public static Boolean sound = true;
    void start()
    {
        sound = true;
    }
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		if(control.name == "sound")
		{
			on.IsVisible=true;
			off.IsVisible=true;
			
			on.GetComponent<dfTweenVector3>().Play();
			off.GetComponent<dfTweenVector3>().Play();
			
			// ZOrder 4 draws both buttons above sibling controls that have a lower ZOrder.
			on.ZOrder = 4;
			off.ZOrder = 4;
		}
		
       if(control.name == "On")
       {
            sound = true;
			Debug.Log(""+sound);
       }
       if(control.name == "Off")
       {
            sound = false;
			Debug.Log(""+sound);
       }
       // GameMaster reads "MusicOn" for the music; Weapon and SpawnScriptNew read "Sound" (1 = silent).
       if(control.name == "On" || control.name == "Off")
       {
            PlayerPrefs.SetString("MusicOn", ""+sound);
            // Clicking "Off", for example, stores the string "False" under MusicOn and 1 under
            // Sound.
            PlayerPrefs.SetInt("Sound", sound ? 0 : 1);
       }
	   
	   if(control.name=="more")
	   {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");   
	   }
	}
}
