using RAIN.Core;
using UnityEngine;

/// <summary>
/// Counts bullet hits on the helicopter, sets behaviour-tree flags, and switches on the gunners
/// when it is within 10 units of target6.
/// </summary>
public class HeliHit : MonoBehaviour
{

    

    private AIRig agent;
    public int bullets;
	public GameObject player;
	public GameObject heli;
    public GameObject BigExplosion;
    public GameObject target6;
	public float dist;
	public GameObject point1;
	public GameObject point2;
	public int EnemyKilled;


	// Use this for initialization
	void Start () {
	
	    bullets = 0;
		//start behavior Tree agent
		agent = transform.root.GetComponentInChildren<AIRig>();
		// A snapshot of the kill count at start. The check in Update reads GameMaster live
		// instead.
		EnemyKilled = GameObject.Find ("GameMaster").GetComponent<GameMaster>().killed;
		
	}
	
	// Update is called once per frame
	void Update () {
		//dist
		 dist = Vector3.Distance(target6.transform.position,transform.position);
		
		
		//after 20 hits fall down and self destroy	
		if (bullets >= 20)
		{
         Instantiate(BigExplosion, transform.position, transform.rotation);
         // Gravity drops the wreck during the 0.4 s before it is destroyed. The script stops here,
         // so only one explosion spawns.
         rigidbody.useGravity = true;
         Destroy (gameObject,0.4f);
         enabled = false;
		}

		// This flag is raised either on the second hit or at exactly 5 kills.
		if(bullets == 2 || GameObject.Find ("GameMaster").GetComponent<GameMaster>().killed==5)
		{
			agent.AI.WorkingMemory.SetItem<bool>("firstHit",true);
		}
		

		if(dist <=10)
		{
			agent.AI.WorkingMemory.SetItem<bool>("targetGot",true);
			point1.GetComponent<HeliShoot>().Helifire = true;
			point2.GetComponent<HeliShoot>().Helifire = true;
		}

	}//Update()
	
 void OnCollisionEnter(Collision col) 
		{
		 // Only colliders tagged "Bullet" count as hits. Each contact counts once, when it enters.
		 if(col.collider.tag == "Bullet"){
         bullets++;
        
    
		  }
		}
	
	void GotHit()
	{
		
	}
}
