/*
 * Holds one static flag that starts false and every instance shares.
 */
using UnityEngine;

public class MisionBriefing : MonoBehaviour
{
	public static bool notstarted;
}
