using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Sends the game's design events and gem purchases to analytics.
/// </summary>
public class GAManager : SingletonForScripts<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogBusinessEvent(int amount, string currency, string itemId, string purchaseData, string signature)
	{
		GameAnalytics.NewBusinessEvent(currency, amount, "GemPack", itemId, purchaseData, signature);
	}
}
