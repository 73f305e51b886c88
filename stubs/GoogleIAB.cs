// Stands in for Prime31's Google Play billing plugin: a purchase answers unpaid unless a test approved that product.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		static List<string> approved = new List<string>();
		public static List<string> Consumed = new List<string>();

		// Test hook: the next purchase of sku is paid
		public static void Approve(string sku) { approved.Add(sku); }

		public static void purchaseProduct(string sku, Action<bool, string, string> onAnswer)
		{
			if (approved.Remove(sku))
				onAnswer(true, "{\"productId\":\"" + sku + "\",\"purchaseState\":0}", "signed:" + sku);
			else
				onAnswer(false, "", "");
		}

		public static void consumeProduct(string sku) { Consumed.Add(sku); }
	}
}
