/*
 * Runs one level. It tracks kills by counting objects tagged EnemyStand, counts down a time limit
 * chosen by scene index, and switches the immediate-mode GUI between the HUD and the quit, pause,
 * game-over and mission-complete overlays. Update only refreshes counters and sets flags. OnGUI
 * reads those flags, draws the matching screen, freezes or restores Time.timeScale, turns the
 * player's TouchController and Weapon off or on, and loads scenes when a button is pressed. Muting
 * follows the "MusicOn" PlayerPrefs string, and completing a level writes an unlock key named
 * after the scene index.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour
{
    public int TotalEnemy;
    public GameObject enemy;
    /// <summary>
    /// check guards the interstitial requested in Start, and check2 to check4 guard the pause,
    /// game-over and mission-complete requests; each is cleared after its first use.
    /// </summary>
    public bool check;
    public bool check1;
    public bool check2;
    public bool check3;
    public bool check4;
    public GameObject interstitial;

    //For timer
    public GUIStyle timerStye;
    public Rect timerR;
    public float timer;
    public float minutes;
    public float second;
    public float fraction;
    public float roundtime;

    //For Health bar in GUI
    public Texture2D healthBarText;
    public Rect healthBarR;

    public Texture2D GunText;
    public Rect gunsR;

    public Texture2D healthText;
    public Rect healthR;

    //For Heli Health bar in GUI
    public Texture2D HeliHealthBarText;
    public Rect HeliHealthBarR;

    public Texture2D HeliHealthText;
    public Rect HeliHealthR;

    //For Timer
    public float time;

    //For target
    public GUIStyle TargetsTex;
    public Rect targetsR;
    /// <summary>
    /// Snapshot of the tagged targets taken in Start; its length is the total that kills are
    /// measured against.
    /// </summary>
    public GameObject[] Targets;
    public int totalTargets;
    /// <summary>
    /// Re-queried every frame; when a tagged object is destroyed or deactivated it drops out of
    /// this array, so killed goes up.
    /// </summary>
    public GameObject[] remainTargets;
    public int totalremainedTargets;
    public int killed;
    public Texture2D BackGroundOfAllText;
    public Rect BackgroundAllR;

    //For Pause
    public Texture2D pauseBGText;
    public Rect pauseBGR;
    public GUIStyle menuStyle;
    public Rect menuR;
    public GUIStyle resumeStyle;
    public Rect resumeR;
    public GUIStyle restartStyle;
    public Rect restartR;

    //For Quit
    public Texture2D QuitBGText;
    public Rect QuitBGR;
    public GUIStyle yesStyle;
    public Rect yessR;
    public GUIStyle noStyle;
    public Rect noR;

    //For MissionCmplt
    public Texture2D completBGText;
    public Rect compltetBGR;
    public GUIStyle BackmissionStyle;
    public Rect BackmissionR;
    public GUIStyle nextStyle;
    public Rect nextR;

    //For GameOver
    public Texture2D GameOverBGText;
    public Rect GameoverBGR;
    public GUIStyle TryAgainStyle;
    public Rect TryAgainR;
    public GUIStyle BackMenuStyle;
    public Rect BackMenuR;

    public int adsssssssss;
    /// <summary>
    /// Every Rect field is laid out for this 1280x800 design resolution, and OnGUI scales the GUI
    /// matrix from it to the real screen.
    /// </summary>
    private float native_height = 800;
    private float native_width = 1280;
    /// <summary>
    /// Update and the overlay buttons set these flags; OnGUI reads them to choose what to draw.
    /// </summary>
    public bool isPausedClicked;
    public bool isEscapeClicked;
    public bool isGameOver;
    public bool isMissionCmplt;
    bool Adtogle;


    public void Awake()
    {
        // Any MusicOn value other than "True" or "False" leaves the AudioSource mute state as it
        // was.
        check = true;
        check1 = true;
        adsssssssss = 0;
        check2 = true;
        check3 = true;
        check4 = true;
        

        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            audio.mute = false ;
        }
        else if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            audio.mute = true ; 
        }
    }

	// Use this for initialization
	void Start () {
        // check is reset and then consumed at once, so an interstitial is requested on every scene
        // load. Start runs before the first Update, so this call uses the inspector reference
        // rather than the object found by name.
        check = true;

        audio.Play() ;

        if (check)
        {
            check = false;


            interstitial.GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
        }


        // The count is taken once here; Update compares later counts against this total.
        Targets = GameObject.FindGameObjectsWithTag("EnemyStand");
        // Static fields keep their values across scene loads, so this one is reset for each level.
        Weapon.firstShoot = false;

        totalTargets = Targets.Length;

        isPausedClicked = false;
        isEscapeClicked = false;
        isGameOver = false;
        isMissionCmplt = false;

        //for timer level
        if (Application.loadedLevel == 2)
        {
            // Scene indices 2 to 6 get limits of 100 to 300 seconds, rising in 50-second steps;
            // any other scene keeps the serialized time value.
            time = 100f;
            killed = 0;
            totalTargets = Targets.Length;
            Debug.Log("level 1");
        }
        else if (Application.loadedLevel == 3)
        {
            time = 150f;
            killed = 0;
            totalTargets = Targets.Length;
            Debug.Log("level 2");
        }
        else if (Application.loadedLevel == 4)
        {
            time= 200f;
            killed = 0;
            totalTargets = Targets.Length;
            Debug.Log("level 3");
        }
        else if (Application.loadedLevel == 5)
        {
            time = 250f;
            killed = 0;
            totalTargets = Targets.Length;
            Debug.Log("level 4");
        }
        else if (Application.loadedLevel == 6)
        {
            time = 300f;
            killed = 0;
            totalTargets = Targets.Length;
            Debug.Log("level 5");
        }
    }
	
	// Update is called once per frame
	void Update () {

	// Looked up by name every frame, replacing the reference that Start used.
	interstitial = GameObject.Find("AdmobVNTISInterstitialObject");
        remainTargets = GameObject.FindGameObjectsWithTag("EnemyStand");
        totalremainedTargets = remainTargets.Length;
        // For example, 5 stands at the start and 3 still found gives killed 2.
        killed = (totalTargets - totalremainedTargets);

        //timer
        time -= Time.deltaTime;
        // For example, time 125.4 gives roundtime 126, minutes floor(2.1) = 2, second 6 and
        // fraction 40.
        roundtime = Mathf.CeilToInt(time);
        minutes = Mathf.FloorToInt(roundtime / 60.0f % 60.0f);
        second = roundtime % 60.0f;
        fraction = time * 100 % 100.0f;
        // Holding P or Escape only sets a flag, and OnGUI does the freezing. The flags are cleared
        // only by the overlay buttons.
        if (CFInput.GetKey(KeyCode.P))
        {
            
            isPausedClicked = true;
            
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            isEscapeClicked = true;
        }

        // Nothing in this class changes healthR, so game over depends on its width being pushed
        // below zero from outside; a width of exactly zero does not end the game.
        if (healthR.width < 0)
        {
            isGameOver = true;
        }

        // With no targets this is true on the first frame. While it holds, the unlock key for the
        // current scene is rewritten every frame; for example, scene 4 stores L4 = 1.
        if(killed == totalTargets)
        {
            isMissionCmplt = true;
            if (Application.loadedLevel == 2)
            {
                PlayerPrefs.SetInt("L2", 1);
            }
            else if (Application.loadedLevel == 3)
            {
                PlayerPrefs.SetInt("L3", 1);
            }
            else if (Application.loadedLevel == 4)
            {
                PlayerPrefs.SetInt("L4", 1);
                Debug.Log("MISSION 4 unlocked");
            }
            else if (Application.loadedLevel == 5)
            {
                PlayerPrefs.SetInt("L5", 1);
            }
            else if (Application.loadedLevel == 6)
            {
                PlayerPrefs.SetInt("L6", 1);
            }
        }

	
	}

    void OnGUI()
    {
        // For example, a 1920x1200 screen gives rx and ry of 1.5, so a Rect at x 100 draws at x
        // 150. Screens with other aspect ratios stretch the layout.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;

        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

        // OnGUI runs for each GUI event, so while the quit overlay is up, the mute, the freeze and
        // the disabled controls are applied again on every call.
        if (isEscapeClicked == true)
        {
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                audio.mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                audio.mute = true;
            }

            // With timeScale at 0, Time.deltaTime is 0, so the countdown in Update stops while
            // Update keeps recounting targets.
            Time.timeScale = 0.0f;


            GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;

            GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
            GUI.DrawTexture(QuitBGR, QuitBGText);

            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;

            if (GUI.Button(yessR, "Yes", yesStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                // Application.Quit does nothing in the editor, so the lines after it restore play
                // there.
                Time.timeScale = 1.0f;
                Application.Quit();
                isEscapeClicked = false;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
            }
            if (GUI.Button(noR, "No", noStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                Time.timeScale = 1.0f;
                Adtogle = true;
                isEscapeClicked = false;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
            }
        }

        // The pause check does not depend on the escape check, so both overlays draw in the same
        // call when both flags are set.
        if (isPausedClicked == true)
        {
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                audio.mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                audio.mute = true;
            }
            // adsssssssss and check2 each let one request through, both on the first pause, and
            // later pauses request nothing.
            if (adsssssssss == 0)
            {
                adsssssssss = 1;


                interstitial.GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
            }

            if (check2)
            {
                check2 = false;

                interstitial.GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
            }

            GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;
            Debug.Log("GamePaused");
            Time.timeScale = 0.0f;

            GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
            GUI.DrawTexture(pauseBGR, pauseBGText);

            // timeScale is global and carries over into the next scene, so each loading button
            // sets it back to 1 and re-enables the controls before loading.
            if (GUI.Button(menuR, "Menu", menuStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                Application.LoadLevel(0);
                isPausedClicked = false;
            }
            // Resume clears the pause flag, so the HUD branch takes over from the next GUI call.
            if (GUI.Button(resumeR, "Resume", resumeStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                Adtogle = true;
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                isPausedClicked = false;
            }
            if (GUI.Button(restartR, "Restart", restartStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                Time.timeScale = 1.0f;
                Application.LoadLevel(Application.loadedLevel);
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                isPausedClicked = false;
            }
        }
        else if (isPausedClicked == false && isEscapeClicked == false && isGameOver == false && isMissionCmplt == false)
        {
            // The HUD draws only when no overlay flag is set. It resets timeScale to 1 on every
            // GUI call, which also undoes any freeze once all flags are cleared.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                audio.mute = false;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                audio.mute = true;
            }

            GUI.DrawTexture(healthBarR, healthBarText);
            GUI.DrawTexture(gunsR, GunText);
            GUI.DrawTexture(healthR, healthText);


            isMissionCmplt = false;
            isGameOver = false;
            Time.timeScale = 1.0f;
            Debug.Log("!pause && !escaped && !gameOver");

            // For example, killed 2 and totalTargets 5 give the label " Target 2/5".
            GUI.Label(targetsR, " Target " + killed + "/" + totalTargets, TargetsTex);
        }

        // Game over follows the same pattern as pause: mute, one guarded ad request, freeze time,
        // disable controls, then draw buttons that undo all of this before loading a scene.
        if(isGameOver == true)
        {
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                audio.mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                audio.mute = true;
            }
            if (check3)
            {
                check3 = false ;

                interstitial.GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
            }

            Debug.Log("Game is over");
            Time.timeScale = 0.0f;
            GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;

            GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
            GUI.DrawTexture(GameoverBGR, GameOverBGText);

            if (GUI.Button(TryAgainR, "Try Again", TryAgainStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                isGameOver = false;
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                // Reloads the current build index, which restarts the level with freshly loaded
                // scene objects.
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(BackMenuR, "Menu", BackMenuStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                isGameOver = false;
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                Application.LoadLevel(0);
            }
        }

        // Mission complete uses the same sequence and stays up for as long as killed equals
        // totalTargets.
        if(isMissionCmplt == true)
        {
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                audio.mute = true;
            }
            else if (PlayerPrefs.GetString("MusicOn") == "False")
            {
                audio.mute = true;
            }
            if (check4)
            {
                check4 = false;


                interstitial.GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
            }

            Debug.Log("Game is cmplt");
            

            Time.timeScale = 0.0f;
            GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;

            GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
            GUI.DrawTexture(compltetBGR, completBGText);

            if (GUI.Button(BackmissionR, "Select Mission", BackmissionStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                // Build index 1 is loaded for mission selection, while index 0 is loaded from the
                // pause and game-over Menu buttons.
                Application.LoadLevel(1);
            }
            if (GUI.Button(nextR, "Next Mission", nextStyle))
            {
                if (PlayerPrefs.GetString("MusicOn") == "True")
                {
                    audio.mute = false;
                }
                else if (PlayerPrefs.GetString("MusicOn") == "False")
                {
                    audio.mute = true;
                }
                GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
                GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
                Time.timeScale = 1.0f;
                // Loads the next build index, for example scene 3 after scene 2.
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
    }
}
