/*
 * Base class for the in-app purchase view controllers. Awake finds the engine, store and pro panel
 * objects by name, and creates the store and the panel from resources when they are absent.
 * Subclasses override the empty virtual hooks to fill in product details, wire their buttons and
 * react to transaction results. Closing goes through the enclosing ProPanelViewController rather
 * than destroying this object directly.
 */
using UnityEngine;
using Prime31;
using UnityEngine.SceneManagement;

public class StoreItemViewController : MonoBehaviour
{	
	protected GameObject ssEngine;
	protected GameObject store;
	protected GameObject proPanel;
	protected int index;
	protected GoogleSkuInfo _product;
	
	public virtual void Awake()
	{
		ssEngine = GameObject.Find ("SSEngine");
		// Without the engine object the main menu scene is loaded and Awake returns early, so
		// store and proPanel stay null.
		if(!ssEngine)
		{
			SceneManager.LoadScene("MainMenu");
			return;
		}
	
		store = GameObject.Find ("Store");
		if (!store) 
		{
			store = Instantiate (Resources.Load ("Data/Store")) as GameObject;
			store.name = "Store";
		}
		
		proPanel = GameObject.Find("ProPanel");
		if(!proPanel)
		{
			proPanel = Instantiate(Resources.Load("Prefabs/Messages/ProPanel")) as GameObject;
			proPanel.name = "ProPanel";
		}
	}

	protected SSEngine GetEngine {
		get {
			return ssEngine.GetComponent <SSEngine >();
		}
	}
	
	protected FCSStore GetStore {
		get {
			return store.GetComponent <FCSStore >();
		}
	}

	protected virtual void onClickPurchaseProduct()
	{
	}
	
	protected virtual void TransactionComplete()
	{
	}

	protected virtual void TransactionCancelled()
	{
	}

	protected virtual void TransactionFailed(string error)
	{
	}

	protected virtual void LoadProductInformation(string productId, string title, string img, string formattedPrice)
	{
	}

	protected void onClickClose()
	{
		ProPanelViewController proPanelScript = this.GetComponentInParent<ProPanelViewController>();
		if (proPanelScript) 
		{
			proPanelScript.onClickDestroy();
		} 
		else
		{
			D.error("Coudn't find a ProPanelViewController");
		}
	}
	
	protected virtual void AddCloseEvent()
	{
	}
}
