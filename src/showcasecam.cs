/*
 * Each frame, orbits the object around rotationPoint's vertical axis at 20 degrees per second.
 */
using UnityEngine;

public class showcasecam : MonoBehaviour
{

    public Transform rotationPoint;

    void Start()
    {

    }


    void Update()
    {

        transform.RotateAround(rotationPoint.position, Vector3.up, 20 * Time.deltaTime);

    }
}
