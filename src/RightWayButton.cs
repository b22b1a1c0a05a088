/*
 * Right-route button: shows pause and hides itself and the other route button. It clears
 * ChangeWaypoint.left and sets the static rightTure, which Start resets on each scene load.
 */
using System;
using UnityEngine;

public class RightWayButton : MonoBehaviour
{
    public static Boolean rightTure ;
    public GameObject fire;
    public GameObject point;
    public dfButton button;
    public dfButton pause;
    void Start()
    {
        rightTure = false;
    }
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		pause.IsVisible = true;
        rightTure = true;
        control.IsVisible = false;
        button.IsVisible = false;
        ChangeWaypoint.left = false;
	}
}
