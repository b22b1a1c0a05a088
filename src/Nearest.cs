/*
 * Keeps the distances from this object to up to ten named scene markers in static fields: Roof1 to
 * Roof7, ground1, idle1 and idle2. Start finds each marker once and computes the first distances,
 * so values exist from the first frame. Update then recomputes them every frame. The statics are
 * shared by every instance, so with several Nearest objects the last one updated in a frame sets
 * the values.
 */
using UnityEngine;

public class Nearest : MonoBehaviour {
	
	/// <summary>
	/// A reference stays null when its marker is missing from the scene, and that marker's distance
	/// is then never written.
	/// </summary>
	GameObject wp1, wp2, wp3, wp4, wp5, wp6, wp7, wp8,id1,id2;
	/// <summary>
	/// A distance that is never written keeps its earlier value. That is 0 at first, or whatever a
	/// previous scene left, since static fields outlive scene loads.
	/// </summary>
	public static float dis1,dis2,dis3,dis4,dis5,dis6,dis7,dis8,dis9,dis10;
	// Use this for initialization
	void Start () {

		if(GameObject.Find("Roof1")!=null)
		{
			wp1 = GameObject.Find("Roof1");
		}
		if(GameObject.Find("Roof2")!=null)
		{
			wp2 = GameObject.Find("Roof2");
		}
		if(GameObject.Find("Roof3")!=null)
		{
			wp3 = GameObject.Find("Roof3");
		}
		if(GameObject.Find("Roof4")!=null)
		{
			wp4 = GameObject.Find("Roof4");
		}
		if(GameObject.Find("Roof5")!=null)
		{
			wp5 = GameObject.Find("Roof5");
		}
		if(GameObject.Find("Roof6")!=null)
		{
			wp6 = GameObject.Find("Roof6");
		}
		if(GameObject.Find("Roof7")!=null)
		{
			wp7 = GameObject.Find("Roof7");
		}

		if(GameObject.Find("ground1")!=null)
		{
			wp8 = GameObject.Find("ground1");
		}

		if(GameObject.Find("idle1")!=null)
		{
			id1 = GameObject.Find("idle1");
		}
		if(GameObject.Find("idle2")!=null)
		{
			id2 = GameObject.Find("idle2");
		}
		
		// These are the same calculations as in Update, run once here so other scripts don't read
		// unset values before this object's first Update.
		if(wp1!=null)
		{
			dis1 = Vector3.Distance(transform.position, wp1.transform.position);//1
		}
		if(wp2!=null)
		{
			dis2 = Vector3.Distance(transform.position, wp2.transform.position);//2
		}
		if(wp3!=null)
		{
			dis3 = Vector3.Distance(transform.position, wp3.transform.position);//3
		}
		if(wp4!=null)
		{
			dis4 = Vector3.Distance(transform.position, wp4.transform.position);//4
		}
		if(wp5!=null)
		{
			dis5 = Vector3.Distance(transform.position, wp5.transform.position);//5
		}
		if(wp6!=null)
		{
			dis6 = Vector3.Distance(transform.position, wp6.transform.position);//6
		}
		if(wp7!=null)
		{
			dis7 = Vector3.Distance(transform.position, wp7.transform.position);//7
		}

		if(wp8!=null)
		{
			dis8 = Vector3.Distance(transform.position, wp8.transform.position);
		}

		if(id1!=null)
		{
			dis9 = Vector3.Distance(transform.position, id1.transform.position);
		}

		if(id2!=null)
		{
			dis10 = Vector3.Distance(transform.position, id2.transform.position);
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(wp1!=null)
		{
			dis1 = Vector3.Distance(transform.position, wp1.transform.position);//1
		}
		if(wp2!=null)
		{
			dis2 = Vector3.Distance(transform.position, wp2.transform.position);//2
		}
		if(wp3!=null)
		{
			dis3 = Vector3.Distance(transform.position, wp3.transform.position);//3
		}
		if(wp4!=null)
		{
			dis4 = Vector3.Distance(transform.position, wp4.transform.position);//4
		}
		if(wp5!=null)
		{
			dis5 = Vector3.Distance(transform.position, wp5.transform.position);//5
		}
		if(wp6!=null)
		{
			dis6 = Vector3.Distance(transform.position, wp6.transform.position);//6
		}
		if(wp7!=null)
		{
			dis7 = Vector3.Distance(transform.position, wp7.transform.position);//7
		}
		if(wp8!=null)
		{
			dis8 = Vector3.Distance(transform.position, wp8.transform.position);
		}
		if(id1!=null)
		{
			dis9 = Vector3.Distance(transform.position, id1.transform.position);
		}
		
		if(id2!=null)
		{
			dis10 = Vector3.Distance(transform.position, id2.transform.position);
		}
	}
}
