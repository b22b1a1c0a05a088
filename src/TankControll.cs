/*
 * Only a static flag, starting false and common to all instances.
 */
using UnityEngine;

public class TankControll : MonoBehaviour
{
	public static bool is_stoped;
}
