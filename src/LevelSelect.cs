/*
 * Menu handler: a clicked control named "1", "2" or "3" loads that build index; any other name
 * does nothing.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
       if(control.name == "1")
	   {	
			
			Application.LoadLevel(1);
	   }
	   
	   if(control.name == "2")
	   {
			Application.LoadLevel(2);
	   }
		
	   if(control.name == "3")
	   {
			Application.LoadLevel(3);
	   }
	}
}
