/*
 * Drops a helicopter's commando squad when it reaches its base. Start hides six commandos, fetches
 * the "Mi24Route" waypoints and the AI rig, and loads the dust and sand prefabs. Update compares
 * the rounded position with waypoint 4. On the first match it sets "Base" in the rig's memory,
 * spawns both effects, enables the commandos and adds six to GameMaster's target total.
 */
using UnityEngine;
using RAIN.Navigation;
using RAIN.Core;
using RAIN.Navigation.Waypoints;


public class HeliAi : MonoBehaviour {

	private float timer;
	WaypointSet ways;
	AIRig agent;
	public GameObject player,target7;
	public float dist;
	bool tog;
	public GameObject dust;
	public GameObject sandstorm;
	
	public GameObject commando1;
	public GameObject commando2;
	public GameObject commando3;
	public GameObject commando4;
	public GameObject commando5;
	public GameObject commando6;
	
	public int targets;

	// Use this for initialization
	void Start () {
		
		commando1.SetActive(false);
		commando2.SetActive(false);
		commando3.SetActive(false);
		commando4.SetActive(false);
		commando5.SetActive(false);
		commando6.SetActive(false);
		tog = true;
		timer = 10;
		// The route must hold at least five waypoints, because Update reads index 4 every frame.
		ways = NavigationManager.Instance.GetWaypointSet("Mi24Route");
		agent = GetComponentInChildren<AIRig>();

		dust = (GameObject) Resources.Load("_prefabs/dust", typeof(GameObject));
		sandstorm = (GameObject) Resources.Load("_prefabs/sand", typeof(GameObject));
	
		targets = GameObject.Find ("GameMaster").GetComponent<GameMaster>().totalTargets;
	}
	
	// Update is called once per frame
	void Update () {

		// Each axis is rounded to the nearest integer, so the helicopter must be within about half
		// a unit on every axis: a position of (12.4, 30.2, 7.6) and a waypoint at (12, 30, 8)
		// compare equal on all three.
		if(Mathf.RoundToInt(transform.position.x)== Mathf.RoundToInt(ways.Waypoints[4].position.x))
		{
			if(Mathf.RoundToInt(transform.position.y)== Mathf.RoundToInt(ways.Waypoints[4].position.y))
			{
				if(Mathf.RoundToInt(transform.position.z)== Mathf.RoundToInt(ways.Waypoints[4].position.z) && tog==true)
				{
					//ON BASE ARRIVAL
					agent.AI.WorkingMemory.SetItem<bool>("Base",true);
					Instantiate(sandstorm,transform.position,transform.rotation);
					Instantiate(dust,transform.position,transform.rotation);
					tog=false;
					commando1.SetActive(true);
					commando2.SetActive(true);
					commando3.SetActive(true);
					commando4.SetActive(true);
					commando5.SetActive(true);
					commando6.SetActive(true);
				
					GameObject.Find ("GameMaster").GetComponent<GameMaster>().totalTargets += 6;
				}
			}
			
		}
		
	
	}//Update
}
