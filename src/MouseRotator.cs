using UnityEngine;

public class MouseRotator : MonoBehaviour
{
	/// <summary>
	/// Weapon sets this to 0.3, 0.6, 1 or 3 as the scope zooms in and out.
	/// </summary>
	public float rotationSpeed = 3;
}
