using UnityEngine;

/// <summary>
/// Marks a collider whose hits Weapon reports upwards as "GotHit".
/// </summary>
public class enemyHit : MonoBehaviour
{
}
