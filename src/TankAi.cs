using UnityEngine;

public class TankAi : MonoBehaviour
{
	/// <summary>
	/// Bullets that hit this tank; Weapon counts them.
	/// </summary>
	public int bullets;
}
