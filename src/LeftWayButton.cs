/*
 * Left-route button: shows the joystick, pause and fire controls and hides itself and the other
 * route button. It clears ChangeWaypoint.left, disables tap firing and sets leftture, which
 * buttonScript checks on resume in level 2.
 */
using System;
using UnityEngine;

public class LeftWayButton : MonoBehaviour
{
    public static Boolean leftture;

    public dfPanel joystick;
    public dfButton fire;
    public dfButton button;
    public dfButton pause;
	void Start()
	{
		leftture = false;
	}
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		joystick.IsVisible=true;
		pause.IsVisible = true;
		fire.IsVisible = true;
		control.IsVisible = false;
        button.IsVisible = false;
        control.IsVisible = false;
        button.IsVisible = false;
        ChangeWaypoint.left = false;
		GameObject.Find("Main Camera").GetComponent<TapFire>().enabled = false;
		leftture = true;
	}
}
