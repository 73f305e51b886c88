// Stands in for the ads service (rewarded video and interstitial): no ad is ready unless a test makes one ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		static Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
		public static List<string> Requests = new List<string>();

		// Test hook: one ad for zone, which ends as given
		public static void SetReady(string zone, ShowResult ending) { ready[zone] = ending; }

		public static bool IsReady(string zone) { return ready.ContainsKey(zone); }
		public static void Load(string zone) { Requests.Add(zone); }

		// Uses up the ready ad; with none it ends Failed
		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result;
			if (!ready.TryGetValue(zone, out result)) result = ShowResult.Failed;
			ready.Remove(zone);
			if (options.resultCallback != null) options.resultCallback(result);
		}
	}
}
