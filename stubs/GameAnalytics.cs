// Stands in for the GameAnalytics SDK behind GAManager: records a readable line for each event.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static List<string> Events = new List<string>();

		public static void NewDesignEvent(string eventName) { Events.Add("Design " + eventName); }

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string receipt, string signature)
		{
			Events.Add("Business " + itemType + ":" + itemId + " " + amount + " " + currency + " " + receipt + " " + signature);
		}
	}
}
