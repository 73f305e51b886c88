using UnityEngine;
using UnityEngine.UI;
public class PopUp : MonoBehaviour
{
	//Varialbles to check for Pop UP text
	public bool XpPopUp;

	public Text Xp;
	public Text CurrentLevel;
	public int Value;
	public bool BuyPowerAttack; //To check for buying power attack
	public bool BuyElectricAttack;//To check for buying Electric attack
	public bool revive;
	public bool InappPurchase;

	//GameObject for Gem
	public GameObject Gem;

	void Start ()
	{
		//call static UI Reference
		SingletonForScripts<UIReferenceManager>.Instance.HideHud ();

		//check if it is for buying Item with inapp then avoid this code 
		if (InappPurchase == true) {
			return;
		}

		//check if it is  for reviving fox then avoid this code 
		if (revive == true) {
			SingletonForScripts<SoundManager>.Instance.StopMusicAndSound ();
		} else {
			//show Xp value once dies
			if (Xp != null) {
				Xp.text = Value.ToString ();
			}
			//show curernt level anmed in Leve popup
			if (CurrentLevel != null) {
				CurrentLevel.text = (UserPrefs.CurrentLevel + 1).ToString ();
			}
			//For BuyPowerAttack
			if (BuyPowerAttack == true) {
				Gem.SetActive (true);
				Xp.text = "Buy Power Attack for 5 Gems";
			}
			//For BuyElectricAttack
			if (BuyElectricAttack == true) {
				Gem.SetActive (true);
				Xp.text = "Buy Electric Attack for 10 Gems";
			}
		}
	}
	//function to show Reward 
	public void InappPurchaseText (int Amount)
	{
		//Show reward once watched video
		Xp.text = " +" + Amount.ToString ();
	}

	public void OnButtonPress (string ID)
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
		switch (ID) {
		case "BackButton":
			//sed scene back to menu
			SingletonForScripts<SoundManager>.Instance.PlayMusicAndSound ();
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive (false);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
	
		case "Cancle":
			SingletonForScripts<AdsManager>.Instance.DisplayAd ();
            //sed scene back to menu
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive (false);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
		case "Later":
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
		case "OK":
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
		case "Review":
			//go to google play store on review tap
			UserPrefs.hasRated = true;
			UserPrefs.Save ();
			#if UNITY_ANDROID
			Application.OpenURL ("market://details?id=com.example.angry.fox.simulator");
			#elif UNITY_IPHONE
				Application.OpenURL("https://itunes.apple.com/app/id000000000");
			#endif
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
		case "Yes":
			//Do for review tap
			Destroy (gameObject);
			Instantiate(Resources.Load ("UI/RateUs"));
			break;
		case "No":
			SingletonForScripts<SoundManager>.Instance.PlayMusicAndSound ();
			Destroy (gameObject);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			break;
		case "Buy":
			//Buy items with Gems
			BuyWithGems ();
			Destroy (gameObject);
			break;
		case "BuyGems":
			//buy Gems values from inapp 
			SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.SetActive (true);
			SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.GetComponent<MainMenu> ().DirectOpenShop = true;
			SingletonForScripts<UIReferenceManager>.Instance.MainMenuReferance.GetComponent<MainMenu> ().Start ();
			Destroy (gameObject);
			break;
		case "StartOver":
			SingletonForScripts<AdsManager>.Instance.DisplayAd ();
			//reset to level 1 on dies
			SingletonForScripts<GameManager>.Instance.LoadLevel (1);
			SingletonForScripts<SoundManager>.Instance.PlayMusicAndSound ();
			Destroy (gameObject);
			break;
		case "Exit":
			//Exit game and go to menu
			SingletonForScripts<GameManager>.Instance.LoadLevel (0);
			SingletonForScripts<SoundManager>.Instance.PlayMusicAndSound ();
			break;
		case "WatchVideo":

			//WatchVideo helpers in UnityFile
			UnityAdsHelper.ShowAd("rewardedVideoZone");
		
			break;
		}
	}

		//to revive to life after video ads 
	public void resurrectForFree() {
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
		SingletonForScripts<SoundManager>.Instance.PlayMusicAndSound ();
		// The leader is the Controller the player drives; wild foxes carry a Controller too.
		Controller leader = System.Array.Find (FindObjectsOfType<Controller> (), c => c.isActive);
		leader.gameObject.tag = "Player";
		leader.AliveAfterWatchVideo ();
		Destroy (gameObject);
	}
	//here is a fuction to buy attack items with Gems
	void BuyWithGems ()
	{
		if (BuyPowerAttack == true) {
			if (UserPrefs.Gems >= 5) {
				UserPrefs.Gems -= 5;
				UserPrefs.PowerAttack += 1;
				UserPrefs.Save ();
				Instantiate (Resources.Load ("UI/Unlocked Successfully"));
				SingletonForScripts<GameManager>.Instance.SpecialAttackButtons ();
			} else {
				Instantiate (Resources.Load ("UI/ShortOfCoins"));
			}
		}

		if (BuyElectricAttack == true) {
			if (UserPrefs.Gems >= 10) {

				UserPrefs.Gems -= 10;
				UserPrefs.ElectricAttack += 1;
				UserPrefs.Save ();
				Instantiate (Resources.Load ("UI/Unlocked Successfully"));
				SingletonForScripts<GameManager>.Instance.SpecialAttackButtons ();

			} else {
				Instantiate (Resources.Load ("UI/ShortOfCoins"));
			}
		}
	}
}
