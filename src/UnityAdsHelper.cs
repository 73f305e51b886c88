using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded videos. A video watched to its end revives the fox when the Revive popup is
/// open, else gives free gems.
/// </summary>
public class UnityAdsHelper : MonoBehaviour
{
	public static void ShowAd(string zone)
	{
		if (!Advertisement.IsReady(zone))
		{
			Instantiate(Resources.Load(Constants.VideoNotAvailablePopup));
			return;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(zone, options);
	}

	static void HandleShowResult(ShowResult result)
	{
		// Skipped or failed videos give nothing
		if (result != ShowResult.Finished)
			return;

		foreach (PopUp popUp in FindObjectsOfType<PopUp>())
		{
			if (popUp.revive)
			{
				popUp.resurrectForFree();
				return;
			}
		}

		UserPrefs.Gems += Constants.RewardedVidoGems;
		UserPrefs.Save();
		GameObject go = (GameObject)Instantiate(Resources.Load(Constants.VideoSuccessfully));
		PopUp shown = go.GetComponent<PopUp>();
		if (shown != null && shown.Xp != null)
			shown.InappPurchaseText(Constants.RewardedVidoGems);
	}
}
