/*
 * Shows one coin pack in the in-app store and runs its purchase. Awake looks up the pack's product
 * through the inherited index, then LoadProductInformation fills the named child widgets and hooks
 * the buy button to onClickPurchaseProduct. The store reports back through the overridden
 * transaction callbacks, each of which ends in Close.
 */
using UnityEngine;
using System;

public class CoinPackViewController : StoreItemViewController {
	GameObject coinPot;
	GameObject userMessage;
	protected string[] images = new string[3]{"Textures/coinpack1a",
		"Textures/coinpack2a",
		"Textures/coinpack3a"};

	public override void Awake() {
		base.Awake ();

		// Find the coinpot
		coinPot = GameObject.Find ("coinPot");
		if (!coinPot) {
			D.error ("No coin pot found!");	
		}

		GetStore.CheckDisplayIAP();
		// index picks both the store product identifier and the matching entry in images, so it
		// must stay below 3 and follow the order of productIdentifiers.
		_product = GetStore.GetProductInformation (GetStore.productIdentifiers[index]);
		LoadProductInformation (_product.productId, _product.title, images[index], _product.price);
	}

	void UserMessage( string header, string msg, string pic ) {
		userMessage = (GameObject) Instantiate(Resources.Load (  "Prefabs/Messages/OKButton" )); 
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage( header, msg, pic );
	}
	void UserMessage( string header, string msg, string pic, MonoBehaviour sender, string cancelMethod ) {
		userMessage = (GameObject)Instantiate(Resources.Load (  "Prefabs/Messages/OKButton" )); 
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage( header, msg, pic, sender, cancelMethod );
	}

	public void onClickUserClose() {
		onClickClose ();
	}

	protected override void TransactionComplete() {
		
		if (coinPot) {
			coinPot.GetComponent<CoinPotViewcontroller>().DisplayPot( GetEngine.myCoins.GetCoinsString );	
		}
		
		Close ();
		
	}
	
	protected override void TransactionCancelled() {
		Close ();
	}
	
	protected override void TransactionFailed(string error) {
		userMessage = (GameObject)Instantiate(Resources.Load (  "Prefabs/Messages/OKButton" )); 
		userMessage.name = "OKButton";
		// The close handler is passed by name as a string, so renaming onUserClickClose means
		// changing this string too.
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage( "iTunes & App Store", error, "Textures/wifi", this, "onUserClickClose");
	}
	
	public void onUserClickClose() {
		Close ();	
	}
	
	protected override void onClickPurchaseProduct() {
		GetStore.TryPurchaseProduct (GetStore.productIdentifiers[index], this.gameObject);
	}

	protected void Close() {
		
		// Closing is passed on to the parent CoinIAPViewcontroller. When the pack is not under
		// one, an error is logged and nothing is closed.
		CoinIAPViewcontroller c = GetComponentInParent<CoinIAPViewcontroller>();
		if (c) {
			c.onClickClose();	
		} else D.error("No vc!");
	}
	
	protected override void LoadProductInformation(string productId, string title, string img, string formattedPrice) {
		
		// GetComponentsInChildren also returns this object's own transform. Each match is by exact
		// name, so renaming a prefab child leaves that field unfilled.
		Transform[] objs = GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in objs) {
			if (obj.name == "header") {
				obj.GetComponent<UILabel>().text = title;
			} else if (obj.name == "body") {

				// A failure while setting the texture is logged, and the loop goes on with the
				// remaining children.
				try {

					obj.GetComponent<UITexture>().mainTexture = Resources.Load( img ) as Texture;  
				} catch(Exception e) {
					D.error(e.ToString());
				}
			} else if (obj.name == "buy") {
				EventDelegate onClick = new EventDelegate(this, "onClickPurchaseProduct");
				obj.GetComponent<UIButton>().onClick.Add(onClick);
			} else if (obj.name == "price") {
				obj.GetComponent<UILabel>().text = formattedPrice;	
			}
		}
	}
	
	
}
