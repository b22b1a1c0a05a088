using UnityEngine;

/// <summary>
/// Hit points of a target. Weapon takes its power off through ChangeHealth; at 0 or below the
/// object is destroyed, which is how a shot "EnemyStand" target leaves GameMaster's count.
/// </summary>
public class Health : MonoBehaviour
{
	public float health = 100f;

	public void ChangeHealth(float amount)
	{
		health += amount;
		if (health <= 0)
		{
			Destroy(gameObject);
		}
	}
}
