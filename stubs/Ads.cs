// Stand-in for the ad service: it shows no ad. It prints what it would show and keeps whether
// the banner is up.
using UnityEngine;

public class Ads : MonoBehaviour
{
	public bool bannerUp;

	public void ShowAds()
	{
		bannerUp = true;
		Debug.Log("[ad] banner shown");
	}

	public void HideAds()
	{
		bannerUp = false;
		Debug.Log("[ad] banner hidden");
	}

	public void ShowUnityAds() => Debug.Log("[ad] video ad shown");
}
