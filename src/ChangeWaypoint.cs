/*
 * A single static flag, shared by all instances, starting false.
 */
using UnityEngine;

public class ChangeWaypoint : MonoBehaviour
{
	public static bool left;
}
