/*
 * Purchase banner for the pro license. Awake attaches it to ProPanel at z = -1 and wires the close
 * button. When the store allows IAP it fills header, body, price and buy from the prolicense
 * product; otherwise it destroys itself. Buy hands the product id and this object to the store,
 * and the transaction hooks either close through the panel or show an OK message.
 */
using UnityEngine;

public class proBannerViewController : StoreItemViewController 
{	
	private GameObject userMessage;
	private Vector3 show = new Vector3(0f, 0f, -1f);
	
	public override void Awake()
	{
		// Must run first, because proPanel and the store used below are set there.
		base.Awake ();
		
		this.transform.parent = proPanel.transform;
		this.transform.localScale = new Vector3(1f,1f,1f);
		this.transform.localPosition = show;
	
		AddCloseEvent();
		// The buy button is only wired inside this branch, so _product is always set before
		// onClickPurchaseProduct can run.
		if (GetStore.CheckDisplayIAP()) {
			_product = GetStore.GetProductInformation ("prolicense");
			LoadProductInformation (_product.productId, Localization.Get("ProLicense"), _product.description, _product.price);
		} else {
			Destroy (this.gameObject);
		}
	}
	
	private void UserMessage(string header, string msg, string pic)
	{
		userMessage = Instantiate(Resources.Load("Prefabs/Messages/OKButton")) as GameObject;
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController>().DisplayMessage(header, msg, pic);
	}
	
	protected override void AddCloseEvent () {
		
		Transform[] kids = GetComponentsInChildren<Transform>();
		
		foreach(Transform  k in kids)			 
		{
			// Every child named CloseXBtn gets the handler, not just the first one found.
			if(k.name == "CloseXBtn")
			{
				EventDelegate ed = new EventDelegate(this,"onClickClose");
				k.GetComponent<UIButton>().onClick.Add(ed);
			}
		}
	}
	
	protected override void LoadProductInformation(string productId, string title, string desc, string formattedPrice)
	{
		Transform[] kids = GetComponentsInChildren<Transform>();
		
		foreach(Transform  k in kids)
		{
			if(k.name == "header")
			{
				k.GetComponent<UILabel>().text = title;
			}
			else if(k.name == "body")
			{
				k.GetComponent<UILabel>().text = desc;
			}
			else if(k.name == "buy")
			{
				//this buy button now buys this item.
				EventDelegate ed = new EventDelegate(this,"onClickPurchaseProduct");
				k.GetComponent<UIButton>().onClick.Add(ed);
			}
			else if(k.name == "price")
			{
				//price
				k.GetComponent<UILabel>().text = formattedPrice;
			}
		}
	}
	
	//delegate function
	protected override void onClickPurchaseProduct()
	{
		bool purchaseStarted = false;
		
		purchaseStarted = GetStore.TryPurchaseProduct (_product.productId, this.gameObject);
		
		if (purchaseStarted) {
			UserMessage ("Google Play", "Problem purchasing, please recheck setting.", "Textures/dropped");
		} else {
			onClickClose ();
		}

	}
	
	//////////////////IAP DELEGATES////////////////
	protected override void TransactionComplete()
	{
		onClickClose ();
	}
	
	protected override void TransactionCancelled()
	{
		onClickClose ();
	}

	protected override void TransactionFailed(string error)
	{
		userMessage = Instantiate (Resources.Load ("Prefabs/Messages/OKButton")) as GameObject;
		userMessage.name = "OKButton";
		userMessage.GetComponent<OKButtonViewController> ().DisplayMessage ("iTunes & App Store", error, "Textures/wifi", this, "onUserClickClose");
	}
	
	public void onUserClickClose()
	{
		onClickClose ();
	}
	/////////////////////////////////////////////////
	
	//WP8 Dev
	private void Update()
	{
		// Escape closes the banner the same way as the X button.
		bool KeyEsc = Input.GetKeyDown(KeyCode.Escape);
		if(KeyEsc)
		{
			onClickClose ();
		}
	}
}
