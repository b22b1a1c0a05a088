/*
 * One static flag, false at start, shared across all instances.
 */
using UnityEngine;

public class TankMoveLbl2 : MonoBehaviour
{
	public static bool spwn1;
}
