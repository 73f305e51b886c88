using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Requests and shows interstitial ads, unless the player has turned ads off.
/// </summary>
public class AdsManager : SingletonForScripts<AdsManager>
{
	const string Zone = "video";	//interstitial zone

	public void RequestAd()
	{
		if (UserPrefs.isIgnoreAds)
			return;
		Advertisement.Load(Zone);
	}

	public void DisplayAd()
	{
		if (UserPrefs.isIgnoreAds)
			return;
		if (Advertisement.IsReady(Zone))
			Advertisement.Show(Zone, new ShowOptions());
	}
}
