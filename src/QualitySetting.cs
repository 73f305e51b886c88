using UnityEngine;
using System.Collections;

public class QualitySetting : SingletonForScripts<QualitySetting> {
	public enum Quality
	{
		Low,
		Medium,
		High
	}

	public GameObject GameAnimal1;
	public GameObject GameAnimal2;
	public UniStormMobileWeatherSystem_C Uni;
	public Quality GameQuality;
	public bool Shadow = true;
	public bool Blood = true;

	public void Start()
	{
		Uni = GameObject.FindWithTag ("UniStorm").GetComponent<UniStormMobileWeatherSystem_C> ();
		GameQuality = Quality.Low;
		if (!UserPrefs.isShadow) {
			GameObject.FindWithTag ("LevelManager").GetComponent<QualitySetting>().DisableShadow ();
		}
		if (UserPrefs.isShadow) {
			GameObject.FindWithTag ("LevelManager").GetComponent<QualitySetting>().EnableShadow ();
		}
		if (!UserPrefs.isBlood) {
			GameObject.FindWithTag ("LevelManager").GetComponent<QualitySetting>().DisableBlood ();
		}
		if (UserPrefs.isBlood) {
			GameObject.FindWithTag ("LevelManager").GetComponent<QualitySetting>().EnableBlood ();
		}

	}

	public void EnableShadow()
	{

		Uni.shadowsLightning = true;
		Uni.shadowsDuringDay = true;
		Uni.shadowsDuringNight = true;
	}

	public void DisableShadow()
	{

		Uni.shadowsLightning = false;
		Uni.shadowsDuringDay = false;
		Uni.shadowsDuringNight = false;
	}

	public void EnableBlood()
	{
		Blood = true;
	}

	public void DisableBlood()
	{
		Blood = false;
	}

	public void setQuality()
	{
		StartCoroutine (LoadingQuality());
		
	}
	IEnumerator LoadingQuality()
	{	
		
		if(GameQuality==Quality.Low)
		{
			#if UNITY_IPHONE  
			QualitySettings.SetQualityLevel(0,true);
			#endif
			#if UNITY_ANDROID 
			QualitySettings.SetQualityLevel(0,true);
			#endif
		}
		
		if(GameQuality==Quality.Medium)
		{
			
			#if UNITY_IPHONE  
			QualitySettings.SetQualityLevel(3,true);
			#endif
			#if UNITY_ANDROID 
			QualitySettings.SetQualityLevel(3,true);
			#endif
		}
		
		if(GameQuality==Quality.High)
		{
			#if UNITY_IPHONE  
			QualitySettings.SetQualityLevel(5,true);
			#endif
			#if UNITY_ANDROID  
			QualitySettings.SetQualityLevel(5,true);
			#endif
		}
		
		yield return new WaitForSeconds(1);
		
	}

	
}
