/*
 * Pro license button whose default colour is white when the engine reports a pro license and grey
 * otherwise. The colour is set on Awake and again whenever ProLicense.OnProLicensePurchased fires.
 * Clicking shows a thank-you OK message to license holders or, without a license, spawns the
 * purchase banner prefab.
 */
using UnityEngine;

public class proLicenseViewController : MonoBehaviour {
	private GameObject ssEngine;
	private GameObject store;
	private GameObject userMessage;
	private GameObject goPro;

	public SSEngine GetEngine {
		get {
			// Returns null when no SSEngine object was found, instead of calling GetComponent on a
			// missing object.
			if(ssEngine != null)
				return ssEngine.GetComponent <SSEngine >();
			return null;
		}
	}
	
	private void Awake()
	{
		ssEngine = GameObject.Find("SSEngine");
		store = GameObject.Find("Store");			
		SetColour();
	}
	
	private void SetColour()
	{
		if(GetEngine.proLicense.hasProLicense)
		{
			GetComponent<UIButton>().defaultColor = Color.white;
		} else {
			// Grey at 40% brightness, fully opaque.
			GetComponent<UIButton>().defaultColor = new Color(0.4f,0.4f,0.4f,1f);
		}
	}

	public void onClickPro()
	{
		if(GetEngine.proLicense.hasProLicense)
		{
			userMessage = Instantiate(Resources.Load("Prefabs/Messages/OKButton")) as GameObject;
			userMessage.name = "OKButton";
			userMessage.GetComponent<OKButtonViewController>().DisplayMessage("Pro License", Localization.Get("ProLicenseTY"), "Textures/ProLicense",this, "onClickCloseProLicense");
		}
		else
		{
			goPro = Instantiate(Resources.Load("Prefabs/IAP/proBannerViewcontroller")) as GameObject;
			goPro.name = "GoPro";
		}
	}

	public void Brighten()
	{
		GetComponent<UIButton>().defaultColor = Color.white;
	}
	
	private FCSStore GetStore 
	{
		get {
			// Looks the store up on every access and creates it from Data/Store if absent, so a
			// store destroyed since Awake is replaced.
			store = GameObject.Find("Store");			
			if (store == null) {
				store = Instantiate(Resources.Load("Data/Store")) as GameObject;
				store.name = "Store";
			}			
			return store.GetComponent <FCSStore >();
		}
	}

	private void UserMessage(string header, string msg, string pic)
	{
		userMessage = Instantiate(Resources.Load("Prefabs/Messages/OKButton")) as GameObject;
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage(header, msg, pic);
	}
	#region events
	private void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
		// calling into a disabled or destroyed button.
		ProLicense.OnProLicensePurchased += HandleOnProLicensePurchased;
	}

	private void OnDisable()
	{
		ProLicense.OnProLicensePurchased -= HandleOnProLicensePurchased;
	}

	void HandleOnProLicensePurchased ()
	{
		SetColour ();
	}
	#endregion
	
	//delegate function
	private void onClickCloseProLicense()
	{
	}
}
