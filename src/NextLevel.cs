/*
 * Level-complete button: build index 1 loads 2 and index 2 loads 3; any other level does nothing.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour
{
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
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
}
