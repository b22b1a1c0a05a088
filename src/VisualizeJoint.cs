using UnityEngine;

[ExecuteInEditMode]
public class VisualizeJoint : MonoBehaviour
{
   // Use this for initialization
   void Start ()
   {
       
   }

   // Update is called once per frame
   void Update () {

   }

    /// <summary>
    /// Draws a small red sphere at this joint and a line to each direct child.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, .01f);

        foreach (Transform child in transform)
        {
            Gizmos.DrawLine(transform.position, child.position);
        }

    }
    

}
