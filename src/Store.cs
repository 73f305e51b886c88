/*
 * Shows the player's gem total every frame and handles store button presses. Each press plays a
 * click sound, then either starts a gem package purchase by product ID or logs an analytics event
 * and shows a rewarded ad.
 */
using UnityEngine;

using UnityEngine.UI;

public class Store : MonoBehaviour {

	public Text TotalGems;

	/// <summary>
	/// Rebuilding the label every frame keeps it in step with UserPrefs.Gems without any change
	/// callback.
	/// </summary>
	void Update () {


		TotalGems.text = "Total: " + UserPrefs.Gems;
	}

	/// <summary>
	/// ButtonID is the string passed in from the UI button; an unrecognised ID plays the click and
	/// does nothing else.
	/// </summary>
	public void OnButtonPress (string ButtonID) {
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
		switch (ButtonID) {
		case "item1" :
			SingletonForScripts<StoreManager>.Instance.PurchasePackage ("com.brilaro.angry.fox.simulator.15gems");
			break;

		case "item2" :
			SingletonForScripts<StoreManager>.Instance.PurchasePackage ("com.brilaro.angry.fox.simulator.35gems");
			break;

		case "item3" :
			SingletonForScripts<StoreManager>.Instance.PurchasePackage ("com.brilaro.angry.fox.simulator.80gems");
			break;

		case "item4" :
			SingletonForScripts<StoreManager>.Instance.PurchasePackage ("com.brilaro.angry.fox.simulator.110gems");
			break;

		case "freegems":
			SingletonForScripts<GAManager>.Instance.LogDesignEvent ("Store:FreeGems");
			UnityAdsHelper.ShowAd ("rewardedVideoZone");
			break;


		}
	}
}
