/*
 * Keeps a coin-count label in step with the engine's coin total and opens the coin purchase screen
 * when tapped. The label is set in Start, and again each time the static Coins.OnCoinsPurchased
 * event fires while the object is enabled.
 */
using UnityEngine;

public class CoinPotViewcontroller : MonoBehaviour {

	GameObject ssEngine;
	GameObject coinVC;
	GameObject store;
	GameObject userMessage;

	// Use this for initialization
	void Start () {



		ssEngine = GameObject.Find ("SSEngine");
		DisplayPot( GetEngine.myCoins.GetCoinsString );

	}
	
	SSEngine GetEngine {

		get {

			return ssEngine.GetComponent<SSEngine>();
		}
	}

	FCSStore GetStore {
		
		get {
			// The store is looked up by name on every access. When it is missing it is created
			// from the Data/Store prefab and renamed, so later lookups find that same instance.
			store = GameObject.Find ("Store");
			if (!store) {
				store = (GameObject) Instantiate(Resources.Load ("Data/Store")); 
				store.name = "Store";
			}	
			
			return store.GetComponent<FCSStore>();
		}
	}

	public void DisplayPot( string mycoins ) {
		GetComponentInChildren<UILabel> ().text = mycoins;	
	}

	void UserMessage( string header, string msg, string pic ) {
		userMessage = (GameObject)Instantiate(Resources.Load (  "Prefabs/Messages/OKButton" )); 
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage( header, msg, pic );
	}

	void onClickOK() {

	}

	void OnEnable()
	{
		
		Coins.OnCoinsPurchased += HandleOnCoinsPurchased;

	}
	
	void OnDisable()
	{
		// Unsubscribing matters because the event is static and would otherwise keep calling into
		// a disabled or destroyed view.
		Coins.OnCoinsPurchased -= HandleOnCoinsPurchased;
	}

	void HandleOnCoinsPurchased ()
	{
		DisplayPot( GetEngine.myCoins.GetCoinsString );
	}

	public void onClickTapCoins() {
		if (GetStore.CheckDisplayIAP()) {
			coinVC = (GameObject)Instantiate(Resources.Load ("Prefabs/IAP/CoinIAPViewcontroller"));
			coinVC.name = "CoinIAPViewcontroller";
		} else {
			UserMessage ("Google Play", "Problem purchasing, please recheck setting.", "Textures/dropped");
		}
	}

	enum Result {
		
		LOAD,
		NOSTOREOBJECTS,
		CANTMAKEPAYMENTS
	}

}
