/*
 * Draws a yellow editor gizmo sphere, radius 1, at this object's position.
 */
using UnityEngine;

public class DrawGizmozz : MonoBehaviour {
	void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 1f);
    }
}
