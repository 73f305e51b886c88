using UnityEngine;
using Prime31;

/// <summary>
/// Buys gem packages through Google Play billing and hands the answer to the GameManager.
/// </summary>
public class StoreManager : SingletonForScripts<StoreManager>
{
	public void PurchasePackage(string sku)
	{
		GoogleIAB.purchaseProduct(sku, (result, purchaseData, signature) =>
			GameManager.Instance.PurchaseCompleted(sku, result, purchaseData, signature));
	}
}
