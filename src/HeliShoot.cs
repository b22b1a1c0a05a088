/*
 * Shoots at the player while Helifire is set; HeliHit sets it once its target is within 10 units.
 * Each active frame turns Enemy toward the player and counts totalTime down by one. On every
 * multiple of 10, and only while GameMaster reports no pause, escape, game over or mission
 * complete, it aims this point at the player and launches a bomb and a muzzle effect.
 */
using RAIN.Core;
using UnityEngine;

public class HeliShoot : MonoBehaviour
{
    private AIRig agent;
    public Rigidbody bomb;
    public GameObject muzzle;
    public int speed;
    public GameObject Enemy;
	public GameObject Player;
    public float firetimer;
    public float totalTime ;
	public bool Helifire;
	// Use this for initialization
	void Start ()
    {
       agent = transform.root.GetComponent<AIRig>();
       speed = 100;
       muzzle = (GameObject)Resources.Load("_prefabs/Muzzle", typeof(GameObject));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Helifire)
		{

        Enemy.transform.LookAt(Player.transform.position);
        
        if (firetimer <= 0)
        {
            
            firetimer = 1;

        }
        // The count runs per frame, not per second. From 0 the next frame reaches -1; the frame
        // after resets it to 60 and counts down, firing at 50, 40, 30, 20, 10 and 0. That gives
        // six shots every 61 frames.
        if (totalTime < 0)
        {
            totalTime = 60;

        }
        // firetimer is lowered only inside the shot branch, so a starting value above 1 keeps this
        // gun silent. At or below 1, the reset above keeps it in (0, 1].
        if (firetimer <= 1)
        {
            totalTime--;
            if (totalTime % 10 == 0)
            {
                if (GameObject.Find("GameMaster").GetComponent<GameMaster>().isPausedClicked == false
           && GameObject.Find("GameMaster").GetComponent<GameMaster>().isEscapeClicked == false
           && GameObject.Find("GameMaster").GetComponent<GameMaster>().isGameOver == false
           && GameObject.Find("GameMaster").GetComponent<GameMaster>().isMissionCmplt == false)
                {
                    firetimer -= Time.deltaTime;
                    transform.LookAt(Player.transform.position);
                    Rigidbody shot = Instantiate(bomb, transform.position, transform.rotation) as Rigidbody;
                    shot.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
                    Instantiate(muzzle, transform.position, transform.rotation);
                }
            }
            
        }
		}
	}
}
