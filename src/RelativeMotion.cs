using UnityEngine;

/// <summary>
/// Follows RelativeObject on the ground plane (x and z) and keeps its own height.
/// </summary>
public class RelativeMotion : MonoBehaviour {
	
public GameObject RelativeObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// RelativeObject must be assigned, or this line throws every frame.
		transform.position = new Vector3(RelativeObject.transform.position.x,transform.position.y, RelativeObject.transform.position.z);
	}
}
