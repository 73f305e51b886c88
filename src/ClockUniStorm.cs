/*
 * Finds the UniStorm weather component by object name at start. changeWeather forces a weather
 * preset, and Update writes the current time, date, weather and temperature into four UI Text
 * fields each frame. Both methods read the component that Start stored, so they rely on Start
 * having found it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockUniStorm : MonoBehaviour {
	private UniStormMobileWeatherSystem_C uniStormSystem;
	private GameObject uniStormObject;
	public bool use12hourclock;
	public Text ClockText;
	public Text DateText;
	public Text WeatherText;
	public Text TempText;

	// Use this for initialization
	void Start () {
		// The first Find only tests that the object exists, and each failed check just logs an
		// error and leaves its field unset.
		if(GameObject.Find("UniStormSystemEditor")){
			uniStormObject = GameObject.Find("UniStormSystemEditor");
		}else{
			Debug.LogError("Null");
		}
		if(uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>()){
			uniStormSystem = uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>();
		}else{
			Debug.LogError("weather null");
		}
		
	}

	/// <summary>
	/// These values only label presets for the switch and are not the forecaster codes sent to
	/// UniStorm; for example, Sunny is 7 here but sets forecaster 8.
	/// </summary>
	public enum weatherType {
		Foggy = 0,
		LightRain = 1,
		LightSnow = 2,
		ThunderStorm = 3,
		SnowStorm = 4,
		PartlyCloudy = 5,
		MostlyClearWithDust = 6,
		Sunny = 7,
		LightningBugs = 8,
		MostlyCloudy = 9,
		HeavyRainNoThunder = 10,
		FallingLeaves = 11,
	}

	/// <summary>
	/// Rain and snow share forecaster 2 for the light form and 3 for the storm form, and are told
	/// apart only by the temperature written first, 55 for rain and 20 for snow. The other presets
	/// leave temperature as it is.
	/// </summary>
	public void changeWeather(weatherType weatherName){
		switch (weatherName) {
		case weatherType.Foggy:
			uniStormSystem.weatherForecaster = 1;
			break;
		case weatherType.LightRain:
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 2;
			break;
		case weatherType.LightSnow:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 2;
			break;
		case weatherType.ThunderStorm:
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 3;
			break;
		case weatherType.SnowStorm:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 3;
			break;
		case weatherType.PartlyCloudy:
			uniStormSystem.weatherForecaster = 4;
			break;
		case weatherType.MostlyClearWithDust:
			uniStormSystem.weatherForecaster = 7;
			break;
		case weatherType.Sunny:
			uniStormSystem.weatherForecaster = 8;
			break;
		case weatherType.LightningBugs:
			uniStormSystem.temperature = 80;
			uniStormSystem.weatherForecaster = 10;
			break;
		case weatherType.MostlyCloudy:
			uniStormSystem.weatherForecaster = 11;
			break;
		case weatherType.HeavyRainNoThunder:
			uniStormSystem.weatherForecaster = 12;
			break;
		case weatherType.FallingLeaves:
			// Falling leaves also moves the month counter to 8 before its forecaster code is set.
			uniStormSystem.monthCounter = 8f;
			uniStormSystem.weatherForecaster = 13;
			break;
		// An undefined enum value changes no setting, yet InstantWeather still runs below.
		default:
			break;
		}
		uniStormSystem.InstantWeather();
	}
	
	// Update is called once per frame
	void Update () {
		// In 24-hour mode the hour is unpadded and minutes are padded to two digits, so nine past
		// five shows as 9:05.
		if(!use12hourclock){
			ClockText.text = "Current Time:" + uniStormSystem.hourCounter.ToString() + ":" + uniStormSystem.minuteCounter.ToString("00");
		}
		if (use12hourclock) {
			// Hours 0 to 11 are AM and 12 to 23 PM; hours 0 and 12 show as 12, so 15 shows as 3 PM.
			if(uniStormSystem.hourCounter < 12)
				ClockText.text = "Current Time:" + ((uniStormSystem.hourCounter + 11) % 12 + 1).ToString() + ":" + uniStormSystem.minuteCounter.ToString("00") + " AM";
			if(uniStormSystem.hourCounter >= 12)
				ClockText.text = "Current Time:" + ((uniStormSystem.hourCounter + 11) % 12 + 1).ToString () + ":" + uniStormSystem.minuteCounter.ToString("00") + " PM";
		}
		// The date is shown month/day/year with no padding, and the temperature is printed exactly
		// as stored, followed by a degree sign.
		DateText.text = "Date:" + uniStormSystem.monthCounter.ToString() + "/" + uniStormSystem.dayCounter.ToString() + "/" + uniStormSystem.yearCounter.ToString();
		WeatherText.text = "Current Weather:" + uniStormSystem.weatherString.ToString ();
		TempText.text = "Current Temperature:" + uniStormSystem.temperature.ToString () + "°";
	}
}
