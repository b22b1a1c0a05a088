using UnityEngine;

/// <summary>
/// Shakes this transform by a random offset from where it rests.
/// </summary>
public class Vibration : MonoBehaviour
{
	private Vector3 rest;

	void Awake()
	{
		rest = transform.localPosition;
	}

	public void StartShakingRandom(float minX, float maxX, float minY, float maxY)
	{
		transform.localPosition = rest + new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0);
	}
}
