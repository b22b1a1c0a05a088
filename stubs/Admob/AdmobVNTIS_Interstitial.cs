// Stand-in for the AdMob interstitial plug-in: it shows no ad; it counts and logs each request.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	/// <summary>How many interstitials were asked for.</summary>
	public int requests;

	public void showInterstitial()
	{
		requests++;
		Debug.Log("Interstitial requested (" + requests + ")");
	}
}
