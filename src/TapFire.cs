using UnityEngine;

/// <summary>
/// Tap-to-fire on "Main Camera"; buttonScript and LeftWayButton switch it on and off.
/// </summary>
public class TapFire : MonoBehaviour
{
}
