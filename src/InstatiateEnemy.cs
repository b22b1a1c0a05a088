/*
 * Activates three spawners and a soldier once the static RightWayButton.rightTure flag is true,
 * checking it every frame.
 */
using UnityEngine;

public class InstatiateEnemy : MonoBehaviour {

    public GameObject spawner1;
    public GameObject spawner2;
    public GameObject spawner3;
    public GameObject soldier1;
    // Use this for initialization
    void Start () {
        // Static flags survive scene loads, so this one is cleared when the level starts.
        RightWayButton.rightTure = false;
        
	}
	
	// Update is called once per frame
	void Update () {

        if (RightWayButton.rightTure == true)
        {
            spawner1.SetActive(true);
            spawner2.SetActive(true);
            spawner3.SetActive(true);
            soldier1.SetActive(true);
        }
    }
}
