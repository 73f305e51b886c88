// Stands in for UniStorm's mobile weather system: keeps the day's clock, the date and the weather state; nothing is drawn.
using UnityEngine;

public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
	public float dayLength = 600f;	// seconds of play for a whole day
	public float startTime = 0.5f;	// fraction of the day, 0.5 is noon
	public float Hour;
	public int hourCounter;
	public int minuteCounter;
	public float realStartTime;
	public int dayCounter = 1;
	public float monthCounter = 1f;
	public int yearCounter = 2016;
	public int temperature = 70;
	public int weatherForecaster = 8;
	public string weatherString;
	public bool shadowsLightning, shadowsDuringDay, shadowsDuringNight;

	// Weather by forecaster number; rain (2, 3) turns to snow at or below freezing
	static readonly string[] forecasts = { "", "Foggy", "Light Rain", "Thunder Storm", "Partly Cloudy", "", "", "Mostly Clear With Dust", "Sunny", "", "Lightning Bugs", "Mostly Cloudy", "Heavy Rain", "Falling Leaves" };

	void Awake()
	{
		Clock();
		InstantWeather();
	}

	void Update()
	{
		startTime += Time.deltaTime / dayLength;
		Clock();
	}

	// Past midnight a new day starts: 30 days a month, 12 months a year
	void Clock()
	{
		while (startTime >= 1f)
		{
			startTime -= 1f;
			if (++dayCounter > 30) { dayCounter = 1; monthCounter++; }
			if (monthCounter > 12f) { monthCounter = 1f; yearCounter++; }
		}
		Hour = realStartTime = startTime * 24f;
		hourCounter = (int)Hour;
		minuteCounter = (int)((Hour - hourCounter) * 60f);
	}

	public void InstantWeather()
	{
		weatherString = forecasts[weatherForecaster];
		if (temperature <= 32 && weatherForecaster == 2) weatherString = "Light Snow";
		if (temperature <= 32 && weatherForecaster == 3) weatherString = "Snow Storm";
	}
}
