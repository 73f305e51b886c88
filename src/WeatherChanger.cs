/*
 * Switches a UniStorm weather system between preset conditions as the player enters or leaves
 * trigger volumes. Start finds the system's object by name and caches its weather component, which
 * changeWeather(weatherType) relies on. Each preset writes a forecaster code, and sometimes a
 * temperature or month, then calls InstantWeather. Entering a trigger picks a preset from the
 * trigger object's own name, and leaving it draws one of three mild presets at random.
 */
using UnityEngine;

public class WeatherChanger : MonoBehaviour {
	public enum weatherType {
		Foggy, LightRain, LightSnow, ThunderStorm, SnowStorm, PartlyCloudy, MostlyClearWithDust,   
		Sunny, LightningBugs, MostlyCloudy, HeavyRainNoThunder, FallingLeaves
	}

	private UniStormMobileWeatherSystem_C uniStormSystem;

	public bool use12hourclock;


	GameObject uniStormObject;
	/// <summary>
	/// Name of the last preset applied; it stays empty until changeWeather first runs.
	/// </summary>
	private string currentWeather = string.Empty;

	/// <summary>
	/// Must run before any trigger fires, since every preset writes through uniStormSystem.
	/// </summary>
	void Start () {
		if(GameObject.Find("UniStormSystemEditor")){
			uniStormObject=GameObject.Find("UniStormSystemEditor");
		}
		else
			Debug.LogError("Null");

		if (uniStormObject.GetComponent<UniStormMobileWeatherSystem_C>())
			uniStormSystem = uniStormObject.GetComponent<UniStormMobileWeatherSystem_C> ();
		else
			Debug.LogError ("weather null");
	}

	/// <summary>
	/// A value outside the enum falls to default, which changes nothing but still calls
	/// InstantWeather.
	/// </summary>
	public void changeWeather(weatherType weatherName){
		switch (weatherName) {
		case weatherType.Foggy:
			uniStormSystem.weatherForecaster = 1;
			currentWeather = "Foggy";
			break;

		case weatherType.LightRain:
			// LightRain and LightSnow share forecaster 2 and differ here only in temperature (55
			// against 20); ThunderStorm and SnowStorm do the same with 3.
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 2;
			currentWeather = "LightRain";
			break; 
			
		case weatherType.LightSnow:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 2;
			currentWeather = "LightSnow";
			break;

		case weatherType.ThunderStorm:
			uniStormSystem.temperature = 55;
			uniStormSystem.weatherForecaster = 3;
			currentWeather = "ThunderStorm";
			break;

		case weatherType.SnowStorm:
			uniStormSystem.temperature = 20;
			uniStormSystem.weatherForecaster = 3;
			currentWeather = "SnowStorm";
			break;

        case weatherType.PartlyCloudy:
            uniStormSystem.weatherForecaster = 4;
			currentWeather = "PartlyCloudy";
			break;

		case weatherType.MostlyClearWithDust:
            uniStormSystem.weatherForecaster = 7;
			currentWeather = "MostlyClearWithDust";
			break;

		case weatherType.Sunny:
            uniStormSystem.weatherForecaster = 8;
			currentWeather = "Sunny";
			break;

		case weatherType.LightningBugs:
			uniStormSystem.temperature = 80;
			uniStormSystem.weatherForecaster = 10;
			currentWeather = "LightningBugs";
			break;

		case weatherType.MostlyCloudy:
            uniStormSystem.weatherForecaster = 11;
			currentWeather = "MostlyCloudy";
			break;

		case weatherType.HeavyRainNoThunder:
			uniStormSystem.weatherForecaster = 12;
			currentWeather = "HeavyRainNoThunder";
			break;

		case weatherType.FallingLeaves:
			// FallingLeaves is the only preset that also sets monthCounter, here to 8.
			uniStormSystem.monthCounter = 8f;
			uniStormSystem.weatherForecaster = 13;
			currentWeather = "FallingLeaves";
			break;

		default:
			break;
		}



		// Runs after every branch, default included, so the values written above take effect
		// immediately.
		uniStormSystem.InstantWeather ();


	}

	/// <summary>
	/// Every collider arrives here; the Player tag check is done in changeWeatherInTrigger.
	/// </summary>
	void OnTriggerEnter(Collider obj) {
		changeWeatherInTrigger (obj);
	}

	void OnTriggerExit(Collider obj){
		if (obj.gameObject.CompareTag("Player")) {
			// With int arguments Random.Range excludes the upper bound, so this yields 1, 2 or 3,
			// giving Sunny, LightRain or MostlyCloudy.
			randomWeatherChange (Random.Range (1, 4));
		}
	}

	void randomWeatherChange(int random){
		switch(random){
		case 1:
			changeWeather (weatherType.Sunny);
			break;

		case 2:
			changeWeather (weatherType.LightRain);
			break;

		case 3:
			changeWeather (weatherType.MostlyCloudy);
			break;

		default:
			changeWeather (weatherType.Sunny);
			break;
		}
	}

	/// <summary>
	/// Maps 1 to 9 onto nine presets, with anything else falling to Sunny. It is called with
	/// Random.Range(1, 10), so each of the nine is equally likely.
	/// </summary>
	void changeWeather(int rndm){
		switch(rndm){
		case 1:
			changeWeather (weatherType.Sunny);
			break;

		case 2:
			changeWeather (weatherType.LightRain);
			break;

		case 3:
			changeWeather (weatherType.HeavyRainNoThunder);
			break;

		case 4:
			changeWeather (weatherType.ThunderStorm);
			break;

		case 5:
			changeWeather (weatherType.FallingLeaves);
			break;

		case 6:
			changeWeather (weatherType.LightningBugs);
			break;

		case 7:
			changeWeather (weatherType.MostlyClearWithDust);
			break;

		case 8:
			changeWeather (weatherType.MostlyCloudy);
			break;

		case 9:
			changeWeather (weatherType.PartlyCloudy);
			break;

		default:
			changeWeather (weatherType.Sunny);
			break;
		}
	}

	void changeRain(){
		// Yields 1 to 3, choosing LightRain, HeavyRainNoThunder or ThunderStorm with equal chance.
		switch(Random.Range (1, 4)){
		case 1:
			changeWeather (weatherType.LightRain);
			break;
		case 2:
			changeWeather (weatherType.HeavyRainNoThunder);
			break;

		case 3:
			changeWeather (weatherType.ThunderStorm);
			break;

		default:
			changeWeather (weatherType.HeavyRainNoThunder);
			break;
		}
	}

	void changeWeatherInTrigger(Collider obj){
		
		if (obj.gameObject.CompareTag("Player")) {
            // Cancels any pending Invoke calls on this component before the new weather is chosen.
            CancelInvoke ();
			// The trigger's own GameObject name selects the behaviour, so renaming it in the scene
			// changes what happens; unlisted names do nothing.
			switch(this.gameObject.name ){
			case "SnowTrigger":
				changeWeather (weatherType.SnowStorm);
				break;

			case "RainTrigger":
				changeRain ();
				break;

			case "WeatherChange":
				changeWeather (Random.Range (1, 10));
				break;

			default:
				break;
			}
		}
	}


}
