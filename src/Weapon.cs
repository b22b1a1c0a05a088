/*
 * Drives a first-person gun each frame: it reads fire, reload and aim input through CFInput, then
 * casts hitscan rays, spawns projectiles or draws a reflecting beam depending on type. Start fills
 * in fallback transforms and turns rateOfFire into a minimum interval between shots. Update then
 * gates every shot on fireTimer, burstCounter, canFire and, for beams, a heat value, and the
 * firing methods reset those gates. Accuracy falls with each ray and recovers over time, and the
 * same value sets the crosshair gap drawn in OnGUI. Scoping is chosen by the GameObject's name:
 * the M4 snaps the main camera's field of view, while other named weapons animate it through
 * ZoomIn and ZoomOut, and both lower MouseRotator speed on the root and grandparent transforms.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Weapon : MonoBehaviour {
	
	public WeaponType type;
	public bool reflect = true;
	/// <summary>
	/// Caps the bounces in Beam; each loop pass adds one vertex after the start point, so 5 allows
	/// at most six line vertices.
	/// </summary>
	public int maxReflections = 5;
	public string beamTypeName = "laser_beam";
	/// <summary>
	/// Beam adds Time.deltaTime per frame of firing, so this is roughly the seconds of continuous
	/// fire before overheating.
	/// </summary>
	public float maxBeamHeat = 1f;
	public Color beamColor = Color.red;
	public float startBeamWidth = .50f;
	public float endBeamWidth = 1.0f;
	
	/// <summary>
	/// Damage per ray in Fire, passed negated to Health.ChangeHealth; it also scales the push given
	/// to a hit rigidbody.
	/// </summary>
	public float power = 80.0f;
	public float forceMultiplier = 10.0f;
	/// <summary>
	/// Subtracted once per frame from each Health the beam touches, so beam damage per second
	/// follows the frame rate.
	/// </summary>
	public float beamPower = 1.0f;
	public float range = 9999.0f;
	/// <summary>
	/// Shots per second; Start converts it into actualROF, the seconds that must pass between
	/// shots.
	/// </summary>
	public float rateOfFire = 10;
	public int ammoCapacity = 12;
	/// <summary>
	/// Rays or projectiles per firing call; ammo drops by one per call whatever this count is.
	/// </summary>
	public int shotPerRound = 1;
	public float reloadTime = 2.00f;
	public Rect ammoR;
	public GUIStyle ammoStyle;
	
	public bool showCurrentAmmo = true;
	/// <summary>
	/// Fire spreads each ray component by up to (100 - currentAccuracy) / 1000, so 100 gives no
	/// spread.
	/// </summary>
	public float accuracy = 80.0f;
	public float accuracyDropPerShot = 1.0f;
	public float accuracyRecoverRate = .1f;
	/// <summary>
	/// Raycast shots allowed before Update blocks firing for burstPause seconds.
	/// </summary>
	public int burstRate = 3;
	public bool recoil = true;
	public float recoilKickBackMin = .1f;
	public float recoilKickBackMax = .3f;
	public float recoilRotationMin = .1f;
	public float recoilRotationMax = .25f;
	/// <summary>
	/// Fraction per second used by the Lerp in Update that eases weaponModel back after Recoil.
	/// </summary>
	public float recoilRecoveryRate = .01f;
	public Auto auto;
	public GameObject weaponModel;
	public float shellSpitForce = 1;
	public float shellForceRandom = .5f;
	public float shellTorqueRandom = 1;
	public bool spitShells = false;
	public GameObject shell;
	public float shellSpitTorqueX = 0;
	public float shellSpitTorqueY = 0;
	public Transform shellSpitPosition;
	public bool makeMuzzleEffects = true;
	public Transform muzzleEffectsPosition;
	public GameObject[] muzzleEffects = new GameObject[1];
	public bool makeHitEffects = true;
	public GameObject[] hitEffects = new GameObject[1];
	public Transform raycastStartSpot;
	public GameObject projectile;
	public Transform projectileSpawnSpot;
	public bool makeBulletHoles = true;
	public BulletHoleSystem bhSystem;
	/// <summary>
	/// Scanned by Fire to pick bullet hole prefabs whose tag, material or physic material matches
	/// the hit, as chosen by bhSystem.
	/// </summary>
	public List<SmartBulletHoleGroup> bulletHoleGroups = new List<SmartBulletHoleGroup>();
	public List<GameObject> defaultBulletHoles = new List<GameObject>();
	public Material reflectionMaterial;
	public bool showCrosshair = true;
	public int crosshairLength = 10;
	public int crosshairWidth = 4;
	public float startingCrosshairSize = 10.0f;
	public Texture2D crosshairTexture;
	public bool infiniteAmmo;
	public bool infiniteBeam;
	
	/// <summary>
	/// Rises while the beam fires and falls in StopBeam, never below zero.
	/// </summary>
	private float beamHeat = 0;
	/// <summary>
	/// Once set, the beam stays off until heat drops to half of maxBeamHeat, even if Fire1 is held.
	/// </summary>
	private bool coolingDown = false;
	private GameObject beamGO;
	public Material beamMaterial;
	private bool canFire = true;
	private float actualROF;
	/// <summary>
	/// Seconds since the last shot; Reload sets it negative so reloadTime is added to the wait.
	/// </summary>
	private float fireTimer;
	
	private int currentAmmo;
	private float currentAccuracy;
	/// <summary>
	/// Seconds of forced pause after burstRate raycast shots.
	/// </summary>
	public float burstPause;
	private int burstCounter = 0;
	private float burstTimer;
	private float currentCrosshairSize;
	
	public bool scope;
	
	public AudioClip fireSound;
	public AudioClip reloadSound;
	[NonSerialized]
	public Rect scopeR;
	
	
	/// <summary>
	/// Reference resolution for OnGUI; the GUI matrix scales by the screen size divided by these.
	/// </summary>
	float native_width = 1280;
	float native_height = 800;
	
	public Texture2D scopeTex;
	
	
	/// <summary>
	/// tog records that ZoomIn ran for the current scope state so it and ZoomOut fire once per
	/// toggle; reloaddd makes the next ZoomOut play Reload instead.
	/// </summary>
	private bool tog, reloaddd;
	
	private float timerZoom, timerZoomOut, temp;
	/// <summary>
	/// While lrp or lrpOut is set, Update keeps easing the field of view toward the zoomed or
	/// normal value.
	/// </summary>
	private bool lrp, lrpOut, dead;
	
	
	
	/// <summary>
	/// Static, so it is shared by every Weapon; set after raycast shots and reload sounds.
	/// </summary>
	public static bool firstShoot;
	
	
	// Use this for initialization
	void Start () 
	{
		
		dead = false;
		timerZoomOut = 2.00f;
		timerZoom = 2.00f;
		lrpOut = false;
		lrp = false;
		reloaddd = false;
		
		
		tog = false;
		// Written on every Start, so the scope toggle and M4 sight checks in Update see 1 unless
		// something later changes it.
		PlayerPrefs.SetInt("ScopeEquip", 1);
		
		ammoStyle.fontSize = 30;
		ammoStyle.normal.textColor = Color.white;
		ammoStyle.font = (Font)Resources.Load("gothic", typeof(Font));
		ammoR.x = 100;
		ammoR.y = 710;
		ammoR.width = 200;
		ammoR.height = 100;
		
		// The scope overlay rectangle covers the whole screen size read at Start.
		scopeR.width = Screen.width;
		scopeR.height = Screen.height;
		
		scopeTex = (Texture2D)Resources.Load("scope", typeof(Texture2D));
		
		scope=false;

		// A rate of 10 gives 0.1 s between shots; zero would divide by zero, so it falls back to
		// 0.01 s.
		if(rateOfFire != 0)
		{
			actualROF = 1.0f / rateOfFire;
		}
		else
		{
			actualROF = 0.01f;
		}
		
		currentAccuracy = accuracy;
		currentCrosshairSize = startingCrosshairSize;
		fireTimer = 0.0f;	
		currentAmmo = ammoCapacity;		
		
		// Fire, Launch, Beam and Reload all play sounds through audio, so a source is added when
		// none exists.
		if(audio == null)
		{
			gameObject.AddComponent(typeof(AudioSource));
		}
		
		// Each missing spawn point or model defaults to this object's own transform, so firing
		// code can use them without null checks.
		if(raycastStartSpot == null)
		{
			raycastStartSpot = gameObject.transform;
		}
		
		if(muzzleEffectsPosition == null)
		{
			muzzleEffectsPosition = gameObject.transform;
		}
		
		if(projectileSpawnSpot == null)
		{
			projectileSpawnSpot = gameObject.transform;
		}
		
		if(weaponModel == null)
		{
			weaponModel = gameObject;
		}
		
		if(crosshairTexture == null)
		{
			crosshairTexture = new Texture2D(0,0);	
		}	
			
	}
	

	// Update is called once per frame
	void Update () 
	{
		
		// The pistol gets a close near clip plane so its model near the camera is not cut off.
		if(gameObject.name.Equals("M9_anim"))
		{
			GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
		}
		
		//Modified for zooming CODE
		if(gameObject.name.Equals("AK47") || gameObject.name.Equals("M16_anim") || gameObject.name.Equals("HK_MP5_anim"))
		{
        
			
			//Less Restrictive
			if(lrp)
			{
							
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
				// Each frame moves the field of view Time.deltaTime / 0.2 of the way to 25; at 60
				// fps that is about 8 percent of the remaining gap.
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = Mathf.Lerp(GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView, 25.0f, Time.deltaTime / 0.2f);
				// Mouse turning slows to 1 while zoomed; the transform one level below the root on
				// this chain is reached through parent.parent, so the hierarchy must be at least
				// that deep.
				gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 1;
				gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 1;
				timerZoom -= Time.deltaTime;
				
				if(!scope)
				{
				   // Clearing lrp when the scope is off stops this zoom-in ease from fighting the
				   // zoom-out ease.
				   lrp = false;
				}
			
			}
		
			if(lrpOut)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
				// Zoom-out eases back to 50 degrees with the same rate and restores turn speed 3.
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = Mathf.Lerp(GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView, 50f, Time.deltaTime/0.2f);
				gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 3;
				gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 3;
				timerZoomOut -= Time.deltaTime;
				
				
				if(scope)
				{
					// Re-scoping ends the zoom-out ease so the zoom-in branch alone drives the
					// camera.
					lrpOut = false;
					
				}
				
			}
		
			
		}
		
		//MK11 Sniper
		
		//Modified for zooming CODE
		if(gameObject.name.Equals("MK11_anim"))
		{
			
			
			//Less Restrictive
			if(lrp)
			{
							
				// The sniper zooms far tighter, toward 5 degrees, and pushes the near clip plane
				// to 1.5 while scoped.
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = Mathf.Lerp(GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView, 5.0f, Time.deltaTime/0.2f);
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 1.5f;
				gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 0.3f;
				gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 0.3f;
				timerZoom -= Time.deltaTime;
				
				if(!scope)
				{
				   lrp = false;
				}
			
			}
		
			if(lrpOut)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = Mathf.Lerp(GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView, 50f, Time.deltaTime/0.2f);
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
				gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 3;
				gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 3;
				timerZoomOut -= Time.deltaTime;
				
				
				if(scope)
				{
					lrpOut = false;
					
				}
				
			}
		
			
		}
		
		
		if(gameObject.name.Equals("M4"))
		 {
			 // The sight shown on the M4 model follows the stored ScopeEquip value, checked again
			 // every frame.
			 if(PlayerPrefs.GetInt("ScopeEquip") == 1)
			 {
				gameObject.transform.FindChild("M4_model").FindChild("ACOG Sight").gameObject.SetActive(true);
				gameObject.transform.FindChild("M4_model").FindChild("M4A1_Sopmod_Iron_Sight").gameObject.SetActive(false);
			 }
			 
			 if(PlayerPrefs.GetInt("ScopeEquip") == 0)
			 {
				gameObject.transform.FindChild("M4_model").FindChild("ACOG Sight").gameObject.SetActive(false);
				gameObject.transform.FindChild("M4_model").FindChild("M4A1_Sopmod_Iron_Sight").gameObject.SetActive(true);
				 
			 }
		 }
		
		
		
		
		// Right mouse flips scope only when a scope is equipped and this is one of the named
		// scoped weapons.
		if(CFInput.GetKeyDown(KeyCode.Mouse1) && PlayerPrefs.GetInt("ScopeEquip") == 1)
		{
		
		
		//Weapon Check
		
			if(gameObject.name.Equals("M4") || gameObject.name.Equals("AK47") || gameObject.name.Equals("M16_anim") || gameObject.name.Equals("HK_MP5_anim") || gameObject.name.Equals("MK11_anim"))
			{
				scope = !scope;	
			}
		}
		
		
		if(scope)
		{
			
			if(gameObject.name.Equals("M4"))
			{
				// The M4 sets the field of view directly to 20 instead of easing it.
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = 20;
				gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 0.6f;
				gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 0.6f;
			}
			
			
			if(gameObject.name.Equals("AK47") || gameObject.name.Equals("M16_anim") || gameObject.name.Equals("HK_MP5_anim")  || gameObject.name.Equals("MK11_anim"))
			{
				// tog makes ZoomIn run once per scope-on, since this branch repeats every frame
				// while scoped.
				if(tog != true)
				{
					ZoomIn();
					tog = true;
				}
			}
			
		}
				
		else if(!scope)
		{
			GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
			
			if(gameObject.name.Equals("M4"))
			{
					GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = 50;
					gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 3;
					gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 3;
				
			}
				
			if(gameObject.name.Equals("AK47") || gameObject.name.Equals("M16_anim") ||  gameObject.name.Equals("HK_MP5_anim") || gameObject.name.Equals("MK11_anim"))
			{
				// This ease toward 50 runs every frame while unscoped, alongside the lrpOut ease.
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView =  Mathf.Lerp(GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView, 50f, Time.deltaTime / 0.2f);
				
				GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
				if(tog == true)
				{
					// ZoomOut runs only after a ZoomIn, because tog is set only there.
					ZoomOut();
					tog = false;
				}
			}
			
			
		}
		
	// Any weapon not named in the scope lists is kept unscoped with default camera settings every
	// frame.
	if(!gameObject.name.Equals("M4") && !gameObject.name.Equals("AK47") && !gameObject.name.Equals("M16_anim") && !gameObject.name.Equals("HK_MP5_anim") && !gameObject.name.Equals("MK11_anim"))
		{
			scope = false;
			
			GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView = 50;
			GameObject.FindWithTag("MainCamera").GetComponent<Camera>().nearClipPlane = 0.01f;
			gameObject.transform.root.GetComponent<MouseRotator>().rotationSpeed = 3;
			gameObject.transform.parent.parent.GetComponent<MouseRotator>().rotationSpeed = 3;
		}
		
		
		// Accuracy recovers a fraction accuracyRecoverRate * deltaTime of the gap per frame; at
		// 0.1 and 60 fps that is about 0.17 percent per frame.
		currentAccuracy = Mathf.Lerp(currentAccuracy, accuracy, accuracyRecoverRate * Time.deltaTime);
	
		// With start size 10, accuracy 80 and current 70, the gap becomes 10 + 10 * 0.8 = 18
		// pixels.
		currentCrosshairSize = startingCrosshairSize + ( (accuracy-currentAccuracy) * 0.8f );
		
		fireTimer += Time.deltaTime;
		
	// Raycast fire needs the interval elapsed, the burst not used up, and canFire, which Semi mode
	// clears until Fire1 is released.
	if(type == WeaponType.Raycast 
		&& CFInput.GetButton("Fire1") 
			&& fireTimer >= actualROF 
				&& burstCounter < burstRate
					&& canFire)
		{
			Fire();
			firstShoot = true;
		}
		
	// Projectile fire checks no burst count, though Launch still advances it.
	if(type == WeaponType.Projectile && CFInput.GetButton("Fire1") 
		&& fireTimer >= actualROF 
			&& canFire)
		{
			Launch();
		}
	
	
		// Once the burst count is reached, burstTimer accumulates until burstPause and then both
		// reset, letting fire resume.
		if(burstCounter >= burstRate)
		{
			burstTimer += Time.deltaTime;
			if(burstTimer >= burstPause)
			{
				burstCounter = 0;
				burstTimer = 0;
			}
		}
		
		if(type == WeaponType.Beam)
		{
			if(CFInput.GetButton("Fire1") && beamHeat <= maxBeamHeat && !coolingDown)
			{	
				// Beam runs every frame Fire1 is held; otherwise StopBeam cools and removes the
				// line.
				Beam();		
			}
			else
			{
				StopBeam();
			}
			
			// With maxBeamHeat 1, about one second of firing sets coolingDown, and about half a
			// second of StopBeam calls clears it at 0.5.
			if(beamHeat >= maxBeamHeat)
			{
				coolingDown = true;
			}
			else if(beamHeat <= maxBeamHeat - (maxBeamHeat / 2.0f) ) //cooled a little so a response to mouse release is signalled instantly
			{
				coolingDown = false;
			}
		}
		
		
		// Empty ammo triggers Reload at once; since Reload refills, this runs for one frame only.
		if(currentAmmo <= 0 || CFInput.GetButtonDown("Reload"))
		{
			Reload();
		}
		
		if(CFInput.GetButtonUp("Fire1"))
		{
			canFire = true;
		}
		
		// Recoil offsets weaponModel; these Lerps pull its position and rotation back toward this
		// transform each frame.
		weaponModel.transform.position = Vector3.Lerp(weaponModel.transform.position, transform.position, recoilRecoveryRate * Time.deltaTime);
		weaponModel.transform.rotation = Quaternion.Lerp(weaponModel.transform.rotation, transform.rotation, recoilRecoveryRate * Time.deltaTime);
		
	}
	
	
	void OnGUI()
	{
		
		if(scope)
		{
			
			if(gameObject.name.Equals("M4") || gameObject.name.Equals("MK11_anim"))
			{
				// The full-screen scope texture is drawn only for the M4 and MK11.
				GUI.DrawTexture(scopeR, scopeTex);
			}
			
		}
		
		if(type == WeaponType.Projectile || type == WeaponType.Beam)		//Resets accuracy circle
		{
			// Keeping accuracy full means the next Update computes the starting crosshair size for
			// these types.
			currentAccuracy = accuracy;
		}
		
		if(showCrosshair)
		{
			
			Vector2 screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
			// Each of the four bars sits currentCrosshairSize pixels from screen center, so a
			// larger size spreads them apart.
			Rect rect1 = new Rect(screenCenter.x - crosshairLength - currentCrosshairSize, screenCenter.y - crosshairWidth / 2, crosshairLength, crosshairWidth);
			GUI.DrawTexture(rect1, crosshairTexture);
			
			Rect rect2 = new Rect(screenCenter.x + currentCrosshairSize, screenCenter.y - crosshairWidth / 2, crosshairLength, crosshairWidth);
			GUI.DrawTexture(rect2, crosshairTexture);
			
			Rect rect3 = new Rect(screenCenter.x - crosshairWidth / 2, screenCenter.y - crosshairLength - currentCrosshairSize, crosshairWidth, crosshairLength);
			GUI.DrawTexture(rect3, crosshairTexture);
			
			Rect rect4 = new Rect(screenCenter.x - crosshairWidth / 2, screenCenter.y + currentCrosshairSize, crosshairWidth, crosshairLength);
			GUI.DrawTexture(rect4, crosshairTexture);	
				
		}		
		
		
		// On a 1920x1200 screen this gives a scale of 1.5 on both axes; it is set after the
		// drawing above, so those calls in this pass are not scaled by it.
		float rx =Screen.width / native_width; 
		float ry = Screen.height / native_height; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));
		
	}
	
	private void Fire()
	{
		
		// Each shot shakes the camera rig through the Vibration component found under the root.
		transform.root.GetComponentInChildren<Vibration>().StartShakingRandom(-0.005f, 0.005f, -0.002f, 0.002f);
		
		
		
		if(gameObject.name.Equals("AK47") || 
			gameObject.name.Equals("M16_anim") || 
			gameObject.name.Equals("HK_MP5_anim")  || 
			gameObject.name.Equals("M9_anim") || 
			gameObject.name.Equals("MK11_anim") )
			
		{
			
			
			// The sniper plays its shot animations at normal speed; the other named guns play them
			// three times faster.
			if(gameObject.name.Equals("MK11_anim"))
			{
				animation["Z_Single_Shot"].speed = 1;
				animation["Single_Shot"].speed = 1;
			}
			else
			{
				animation["Z_Single_Shot"].speed = 3;
				animation["Single_Shot"].speed = 3;
			}
			
			if(scope)
			{
				animation.CrossFade("Z_Single_Shot", 0.05f);
			}
			else
			{
				animation.CrossFade("Single_Shot", 0.05f);
			}
			
			
			
		}
			// Resetting fireTimer restarts the interval checked against actualROF in Update.
			fireTimer = 0.0f;
			burstCounter++;
			if(auto == Auto.Semi)
			{
				canFire = false;
			}
			
			if(!infiniteAmmo)
			{
				currentAmmo--;
			}
			
			// Each pellet gets its own spread, and accuracy drops per pellet, so multi-ray shots
			// widen the crosshair faster.
			for (int i = 0; i < shotPerRound; i++) 
			{
				// At currentAccuracy 80 the offset is 0.02, so each of x, y and z shifts by up to
				// 0.02 before the Ray normalizes the direction.
				float randomOffset = (100 - currentAccuracy) / 1000;
				
				Vector3 direction = raycastStartSpot.forward;
				
				direction.x += UnityEngine.Random.Range(-randomOffset, randomOffset);
				direction.y += UnityEngine.Random.Range(-randomOffset, randomOffset);
				direction.z += UnityEngine.Random.Range(-randomOffset, randomOffset);
				currentAccuracy -= accuracyDropPerShot;
				
				if(currentAccuracy <= 0)
				{
					currentAccuracy = 0;
				}
				
				Ray ray = new Ray(raycastStartSpot.position, direction);
				RaycastHit hit;
				
				
				if(Physics.Raycast(ray, out hit, range))
				{
					// Any hit whose root has an Animator gets its dead flag set, whatever its
					// Health.
					if(hit.collider.transform.root.GetComponent<Animator>())
					{
						Debug.Log("Hit");
						hit.collider.transform.root.GetComponent<Animator>().SetBool("dead",true);	
					}
					
					if(hit.collider.gameObject.transform.root.GetComponent<Health>()){
						hit.collider.gameObject.transform.root.GetComponent<Health>().ChangeHealth(-power);
					}
					
					
					// Targets tagged EnemyStand count bullets on HeliHit or TankAi and receive hit
					// messages; DontRequireReceiver keeps missing handlers from logging errors.
					if(hit.collider.gameObject.tag == "EnemyStand")
					{
						if(hit.collider.gameObject.GetComponent<HeliHit>()){ hit.collider.gameObject.GetComponent<HeliHit>().bullets++; }
						if(hit.collider.gameObject.GetComponent<TankAi>()){ hit.collider.gameObject.GetComponent<TankAi>().bullets++; }
						
						
						if(hit.collider.gameObject.GetComponent<enemyHit>())
								hit.collider.gameObject.SendMessageUpwards("GotHit",SendMessageOptions.DontRequireReceiver);
						
						hit.collider.gameObject.SendMessageUpwards("AnimateHit",SendMessageOptions.DontRequireReceiver);
						
						
					}
					
					if(makeBulletHoles)
					{
						List<GameObject> possibleBulletHoles = new List<GameObject>();
						
						if(bhSystem == BulletHoleSystem.Tag)
						{
							foreach(SmartBulletHoleGroup bhg in bulletHoleGroups)
							{
								if(hit.collider.gameObject.tag == bhg.tag)
								{
									possibleBulletHoles.Add(bhg.bulletHole);
								}
							}
						}
						else if(bhSystem == BulletHoleSystem.Material)
						{
							
							MeshRenderer rend = FindMeshRenderer(hit.collider.gameObject);
							
							foreach(SmartBulletHoleGroup bhg in bulletHoleGroups)
							{
								if(rend != null && rend.sharedMaterial == bhg.material)
								{
									possibleBulletHoles.Add(bhg.bulletHole);
								}
							}
						}
						else if(bhSystem == BulletHoleSystem.Physic_Material)
						{
							foreach(SmartBulletHoleGroup bhg in bulletHoleGroups)
							{
								if(hit.collider.sharedMaterial == bhg.physicMaterial)
								{
									possibleBulletHoles.Add(bhg.bulletHole);
								}
							}
						}
						
						// When no group matches, the default list is used; if that is also empty,
						// no hole is spawned.
						if(possibleBulletHoles.Count == 0)
						{
							possibleBulletHoles = defaultBulletHoles;	
						}
						
						if(possibleBulletHoles.Count > 0)
						{
							// One candidate is chosen at random and rotated so its up axis matches
							// the surface normal.
							Instantiate(possibleBulletHoles[UnityEngine.Random.Range(0, possibleBulletHoles.Count)], hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
						}			
							
						
					}
					
					
					
					
					if(makeHitEffects)
					{	
						foreach(GameObject hitEffect in hitEffects)
						{
							if(hitEffect != null)
							{
								Instantiate(hitEffect, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));	
							}
						}
					}
					
					if(hit.rigidbody)
					{
						// The Ray's direction is unit length, so with power 80 and multiplier 10
						// the push is 800 along the shot.
						hit.rigidbody.AddForce(ray.direction * power * forceMultiplier);
					}
				}
				
			}
			
			if(recoil)
			{
				Recoil();	
			}
			
			if(makeMuzzleEffects)
			{
				// One muzzle effect is picked at random from the array per shot.
				GameObject tempParticles = muzzleEffects[UnityEngine.Random.Range(0, muzzleEffects.Length)];
				
				if(tempParticles != null)
				{
					Instantiate(tempParticles, muzzleEffectsPosition.position, muzzleEffectsPosition.rotation);	
				}
			}
			
			if(spitShells)
			{
				GameObject tempShell = Instantiate(shell, shellSpitPosition.position, shellSpitPosition.rotation) as GameObject;
				// Shells get an impulse along their local x plus random extra force, and random
				// torque about x and y.
				tempShell.rigidbody.AddRelativeForce(new Vector3(shellSpitForce + UnityEngine.Random.Range(0, shellForceRandom), 0, 0), ForceMode.Impulse);
				tempShell.rigidbody.AddRelativeTorque(new Vector3(shellSpitTorqueX + UnityEngine.Random.Range(-shellTorqueRandom, shellTorqueRandom), shellSpitTorqueY + UnityEngine.Random.Range(-shellTorqueRandom, shellTorqueRandom), 0), ForceMode.Impulse);
				
			}
			
			// A stored Sound value of 1 silences the shot.
			if(PlayerPrefs.GetInt("Sound") != 1){
				audio.PlayOneShot(fireSound);
			}
		}
	
	/// <summary>
	/// Spawns projectile prefabs at projectileSpawnSpot; damage is left to the spawned object, and
	/// the same ammo, timer, recoil and effects bookkeeping as Fire applies.
	/// </summary>
	private void Launch()
	{
		
		
		fireTimer = 0.0f;
		burstCounter++;
		if(auto == Auto.Semi)
		{
			canFire = false;
		}
		
		if(!infiniteAmmo)
		{
			currentAmmo--;
		}
		
		for (int i = 0; i < shotPerRound; i++) 
		{
			
			
			// The throw animation is crossfaded once per projectile when the object is named
			// Grenade.
			if(gameObject.name.Equals("Grenade")){
				animation.CrossFade("GrenadeThrow");
			}
			
			if(projectile != null)
			{
				Instantiate(projectile, projectileSpawnSpot.position, projectileSpawnSpot.rotation);
			}
			else
			{
				Debug.Log("Projectile to be instantiated is null.  Make sure to set the Projectile field in the inspector.");	
			}
		}
		
		if(recoil)
		{
			Recoil();	
		}
		
		if(makeMuzzleEffects)
		{
			GameObject tempParticles = muzzleEffects[UnityEngine.Random.Range(0, muzzleEffects.Length)];
			
			if(tempParticles != null)
			{
				Instantiate(tempParticles, muzzleEffectsPosition.position, muzzleEffectsPosition.rotation);	
			}
		}
		
		if(spitShells)
		{
			GameObject tempShell = Instantiate(shell, shellSpitPosition.position, shellSpitPosition.rotation) as GameObject;
			tempShell.rigidbody.AddRelativeForce(new Vector3(shellSpitForce + UnityEngine.Random.Range(0, shellForceRandom), 0, 0), ForceMode.Impulse);
			tempShell.rigidbody.AddRelativeTorque(new Vector3(shellSpitTorqueX + UnityEngine.Random.Range(-shellTorqueRandom, shellTorqueRandom), shellSpitTorqueY + UnityEngine.Random.Range(-shellTorqueRandom, shellTorqueRandom), 0), ForceMode.Impulse);
		}
		
		if(PlayerPrefs.GetInt("Sound") != 1){
			audio.PlayOneShot(fireSound);
		}
	}
	
	
	
	/// <summary>
	/// Builds the beam polyline each frame by casting, reflecting at hits and repeating, applies
	/// heat, damage and effects, and keeps one LineRenderer object alive between frames.
	/// </summary>
	private void Beam()
	{
		if(!infiniteBeam)
		{
			beamHeat += Time.deltaTime;	
		}
		
		if(beamGO == null)
		{
			beamGO = new GameObject(beamTypeName, typeof(LineRenderer) );
		}
		
		LineRenderer line = beamGO.GetComponent<LineRenderer>();
		line.material = beamMaterial;
		// The color is set through the _TintColor shader property, so it only shows with shaders
		// that have it.
		line.material.SetColor("_TintColor", beamColor);
		line.SetWidth(startBeamWidth, endBeamWidth);
		int reflections = 0;
		
		List<Vector3> linePos = new List<Vector3>();
		linePos.Add(raycastStartSpot.position);
		
		Vector3 pos = raycastStartSpot.position;
		Vector3 dir;
		Vector3 reflectDir;
		
		bool keepReflecting = true;
		
		Ray ray = new Ray(pos, raycastStartSpot.forward);
		
		RaycastHit rayHit;
		
		do
		{
			Vector3 endPos = ray.origin + ray.direction * range;
			if(Physics.Raycast(ray, out rayHit, range))
			{
				endPos = rayHit.point;
				// The incoming direction is mirrored about the hit normal to start the next
				// segment from the hit point.
				dir = endPos - pos;
				reflectDir = Vector3.Reflect(dir, rayHit.normal);
				ray = new Ray(endPos, reflectDir);
				pos = rayHit.point;
				
				if(makeHitEffects)
				{	
					foreach(GameObject hitEffect in hitEffects)
					{
						if(hitEffect != null)
						{
							Instantiate(hitEffect, rayHit.point, Quaternion.FromToRotation(Vector3.up, rayHit.normal));	
						}
					}
				}
				
				
				// Health is looked up on the hit collider's object itself, not its root as in
				// Fire.
				if(rayHit.collider.gameObject.GetComponent<Health>())
				{
					rayHit.collider.gameObject.GetComponent<Health>().ChangeHealth(-beamPower);		
				}
								
				reflections++;			
			}	
			else
			{
				keepReflecting = false;
			}
			
			// A miss adds the point at full range and ends the loop; continuing also needs reflect
			// on, fewer than maxReflections bounces, and either no reflectionMaterial or a hit
			// mesh using it.
			linePos.Add(endPos);
			
		}while(keepReflecting && (reflections < maxReflections) && (reflect
			&& (reflectionMaterial == null || FindMeshRenderer(rayHit.collider.gameObject) != null
			&& FindMeshRenderer(rayHit.collider.gameObject).sharedMaterial == reflectionMaterial)));
		
		line.SetVertexCount(linePos.Count);
		
		for(int i = 0; i < linePos.Count; i++)
		{
			line.SetPosition(i, linePos[i]);
			
			// Vertex 0 is the muzzle, so effects spawn at every hit or end point after it each
			// frame.
			if(makeMuzzleEffects && i > 0)
			{
				GameObject tempParticles = muzzleEffects[UnityEngine.Random.Range(0, muzzleEffects.Length)];
				
				if(tempParticles != null)
				{
					Instantiate(tempParticles, linePos[i], muzzleEffectsPosition.rotation);	
				}
			}
		}
		
		if(makeMuzzleEffects)
		{
			GameObject tempParticles = muzzleEffects[UnityEngine.Random.Range(0, muzzleEffects.Length)];
				
			if(tempParticles != null)
			{
				GameObject newTempParticles = Instantiate(tempParticles, muzzleEffectsPosition.position, muzzleEffectsPosition.rotation) as GameObject;	
				// The muzzle effect is parented to raycastStartSpot so it follows the gun while
				// the beam runs.
				newTempParticles.transform.parent = raycastStartSpot;
			}
		}
		
		
		// The fire clip is restarted only when nothing is playing, so it loops by retriggering
		// while the beam is held.
		if(!audio.isPlaying)
		{
			audio.clip = fireSound;
			audio.Play();
		}
		
		
	}
	
	
	/// <summary>
	/// Called every frame the beam is not firing, cooling by deltaTime and destroying the line so
	/// Beam recreates it next time.
	/// </summary>
	public void StopBeam()
	{		
		beamHeat -= Time.deltaTime;
		if(beamHeat < 0)
		{
			beamHeat = 0;
		}
		
		if(beamGO != null)
		{
			Destroy(beamGO);
		}
	}
	
	private void Reload()
	{
		
		
		if(gameObject.name.Equals("AK47") || 
			gameObject.name.Equals("M16_anim")  || 
			gameObject.name.Equals("HK_MP5_anim")  || 
			gameObject.name.Equals("M9_anim") || 
			gameObject.name.Equals("MK11_anim") )
			
		{ 
			// Reloading drops the scope; the next Update then calls ZoomOut, which sees reloaddd
			// and replays Reload instead of Zoom_Out.
			scope=false;
		    animation.CrossFade("Reload", 0.05f);
			reloaddd = true;
		}
		
		
		if(gameObject.name.Equals("M4"))
		{
			gameObject.transform.FindChild("M4_model").animation.Play ("Reload");
		}
		
		if(gameObject.name.Equals("Shotgun"))
		{
			gameObject.transform.FindChild("shotgun_model").animation.Play ("ReloadShot");
		}
		
		//Reload Animations End
		
		currentAmmo = ammoCapacity;
		// With reloadTime 2 and actualROF 0.1, the next shot waits 2.1 seconds.
		fireTimer = -reloadTime;
		
		if(PlayerPrefs.GetInt("Sound") != 1){
			audio.PlayOneShot(reloadSound);
			firstShoot = true;
		}
	}
	
	/// <summary>
	/// Pushes weaponModel back along its local z and pitches it up by random amounts within the min
	/// and max ranges; Update eases it back.
	/// </summary>
	private void Recoil()
	{
		if(weaponModel == null)
		{
			Debug.Log("Weapon Model is null.  Make sure to set the Weapon Model field in the inspector.");
			return;	
		}
		
		float KickBack = UnityEngine.Random.Range(recoilKickBackMin, recoilKickBackMax);
		float Rotation = UnityEngine.Random.Range(recoilRotationMin, recoilRotationMax);
		
		weaponModel.transform.Translate(new Vector3(0, 0, -KickBack), Space.Self);
		weaponModel.transform.Rotate(new Vector3(-Rotation, 0, 0), Space.Self);
		
	}
	
	
	/// <summary>
	/// Returns a MeshRenderer on the object, else the first among its children, else the nearest
	/// one walking up parents to the root, or null.
	/// </summary>
	private MeshRenderer FindMeshRenderer(GameObject go)
	{
		MeshRenderer rend;
		
		if(go.renderer != null)
		{
			rend = go.GetComponent<MeshRenderer>();	
		}
		else
		{
			rend = go.GetComponentInChildren<MeshRenderer>();
			
			if(rend == null)
			{	
				GameObject parent = go;
				// The walk stops at the root, whose parent would be null.
				while(rend == null && parent.transform != parent.transform.root)
				{
					parent = parent.transform.parent.gameObject;
					rend = parent.GetComponent<MeshRenderer>();
				}
				
			}
	
		}
		
		return rend;
	}
	
	
	
	/// <summary>
	/// Plays the zoom-in animation and starts the field-of-view ease in Update.
	/// </summary>
	void ZoomIn()
	{
		animation.Play("Zoom_In");
		if(!lrp)
		{
			lrp = true;
		}
	}
	
	
	void ZoomOut()
	{
		// After a Reload on these weapons the flag is consumed here once, playing Reload instead
		// of the zoom-out animation.
		if(!reloaddd)
			animation.Play("Zoom_Out");
		
		else {
			animation.Play("Reload");
			reloaddd = false;
			
		}
		if(!lrpOut)
		{
			lrpOut = true;
		}
	}
	
	
}
