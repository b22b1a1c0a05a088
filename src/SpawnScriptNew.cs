/*
 * Spawns enemies in timed waves. A single wave spawns objectToSpawn every TimerS seconds until
 * AmountSingle runs out. A group trigger, raised after enough kills, waits TimerG seconds and then
 * starts a new single wave of AmountS spawns, for as long as AmountGroup stays above 0. Start
 * picks these sizes and timings from the scene name.
 */
using UnityEngine;

public class SpawnScriptNew : MonoBehaviour {

	public GameObject objectToSpawn;
	public  bool TogSingle;
	public bool TogGroup;

	public AudioClip aud;
	public bool Defend;

	private int AmountS;
	public float SpawnSingle=2;
	public int AmountSingle=2;
	private int AmountG;
	public float SpawnGroup=6;
	public int AmountGroup=3;
	private float TimerS;
	private float TimerG;
	private AudioSource audio;
	public int countKilled;
	// Use this for initialization
	void Start () {
		if(GetComponent<AudioSource>()==null)
		{
			gameObject.AddComponent(typeof(AudioSource));
		}
		audio = GetComponent<AudioSource>();
		
		if(PlayerPrefs.GetInt("Sound")!=1)
		{
			audio.PlayOneShot(aud);
		}
		
		// The Survive and Eliminate variants of a scene share settings. In any other scene,
		// AmountS, AmountG, TimerS and TimerG stay at 0.
		if(Application.loadedLevelName.Equals("Scene 2 Survive")||
			Application.loadedLevelName.Equals("Scene 2 Eliminate")
			)
		{
			AmountS=2;
			AmountG=0;
			TimerS=2.0f;
			TimerG=6.0f;
			
		}
		if(Application.loadedLevelName.Equals("Scene 3 Survive")||
			Application.loadedLevelName.Equals("Scene 3 Eliminate")
			)
		{
			AmountS=3;
			AmountG=1;
			TimerS=2.0f;
			TimerG=6.0f;			
		}
		if(Application.loadedLevelName.Equals("Scene 4 Survive")||
			Application.loadedLevelName.Equals("Scene 4 Eliminate")
			)
		{
			AmountS=5;
			AmountG=1;
			TimerS=2.5f;
			TimerG=6.5f;			
		}
		if(Application.loadedLevelName.Equals("Scene 5 Survive")||
			Application.loadedLevelName.Equals("Scene 5 Eliminate")
			)
		{
			AmountS=5;
			AmountG=2;
			TimerS=3.0f;
			TimerG=7.0f;			
		}
		if(Application.loadedLevelName.Equals("Scene 6 Survive")||
			Application.loadedLevelName.Equals("Scene 6 Eliminate")
			)
		{
			AmountS=4;
			AmountG=3;
			TimerS=3.0f;
			TimerG=8.0f;			
		}
		
		countKilled=0;
	}
	// Update is called once per frame
	void Update () {
		
		// Example with AmountSingle at 2: the first spawn comes after SpawnSingle seconds and
		// leaves 1. The second comes TimerS later and leaves 0, and the check below then ends the
		// wave after two spawns.
		if(TogSingle && AmountSingle>=0)
		{
			SpawnSingle-=Time.deltaTime;
			if(SpawnSingle<=0.000f)
			{
				Instantiate(objectToSpawn,transform.position,transform.rotation);
				SpawnSingle=TimerS;
				AmountSingle--;
			}			
		}
		if(AmountSingle<=0)
		{
			TogSingle=false;
		}
		
		// Each trigger runs only one countdown. TogGroup is cleared as soon as that countdown
		// fires, so another wave needs another ToggleGroupSpawn.
		if(TogGroup && AmountGroup>=0)
		{
			SpawnGroup-=Time.deltaTime;
			if(SpawnGroup<=0)
			{
				TogSingle=true;
				AmountSingle=AmountS;
				AmountGroup--;
				SpawnGroup=TimerG;
				TogGroup=false;
			}
		}
		
		if(AmountGroup<=0)
		{
			TogGroup=false;
		}
		
		
	}
	
	void UpdateKilled()
	{
		countKilled+=1;
		
		// In Scene 3, where AmountS is 3, every sixth kill starts a group wave; with Defend set,
		// every kill does.
		if(countKilled==AmountS*2 || Defend)
		{
			countKilled=0;
			ToggleGroupSpawn();

		}	
	}


	void ToggleGroupSpawn()
	{
		
		if(PlayerPrefs.GetInt("Sound")!=1)
		{
			audio.PlayOneShot(aud);
		}
		TogGroup=true;
	}
	
	void ToggleSingleSpawn()
	{
		TogSingle=true;
	}
}
