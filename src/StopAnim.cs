/*
 * Start-fight button: hides itself, stops the main camera's animation and snaps the camera to
 * FightPointCamera's position and rotation. It then sets the static is_started flag, which Start
 * resets on each scene load.
 */
using UnityEngine;

public class StopAnim : MonoBehaviour
{
   private GameObject camera;
	private GameObject point;
	public static bool is_started=false;
	void Start()
	{
		is_started = false;
	}
    public void  OnClick( dfControl control,  dfMouseEventArgs mouseEvent)
	{
		control.IsVisible = false;
		GameObject.Find("Main Camera").GetComponent<Animation>().Stop();
		GameObject.Find("Main Camera").transform.position = GameObject.Find("FightPointCamera").transform.position;
		GameObject.Find("Main Camera").transform.rotation = GameObject.Find("FightPointCamera").transform.rotation;
		is_started = true;
	}
}
