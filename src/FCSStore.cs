using UnityEngine;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// The in-app store on the Store object: product information from Google billing, and purchases
/// whose answer goes back to the buying panel's TransactionComplete, TransactionCancelled or
/// TransactionFailed.
/// </summary>
public class FCSStore : MonoBehaviour {

	public string[] productIdentifiers = new string[4]{"coinpack1", "coinpack2", "coinpack3", "prolicense"};
	// Coins credited by each coin pack, in the order of productIdentifiers.
	private int[] packCoins = new int[3]{10000, 50000, 150000};
	private List<GoogleSkuInfo> products;

	void Awake() {
		products = GoogleBilling.QueryProducts(productIdentifiers);
	}

	public bool CheckDisplayIAP() {
		return products != null && products.Count > 0;
	}

	public GoogleSkuInfo GetProductInformation(string productId) {
		foreach (GoogleSkuInfo product in products) {
			if (product.productId == productId)
				return product;
		}
		return null;
	}

	/// <summary>
	/// True when the purchase can't be handed to billing (no product information); false once
	/// billing's answer has been reported to the caller.
	/// </summary>
	public bool TryPurchaseProduct(string productId, GameObject caller) {
		if (!CheckDisplayIAP() || GetProductInformation(productId) == null)
			return true;

		string error = GoogleBilling.Purchase(productId);
		if (error != null) {
			caller.SendMessage("TransactionFailed", error);
			return false;
		}

		SSEngine engine = GameObject.Find("SSEngine").GetComponent<SSEngine>();
		if (productId == "prolicense")
			engine.proLicense.Purchased();
		else
			engine.myCoins.PurchaseCoinPack(packCoins[System.Array.IndexOf(productIdentifiers, productId)]);
		caller.SendMessage("TransactionComplete");
		return false;
	}
}
