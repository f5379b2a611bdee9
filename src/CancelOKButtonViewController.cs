/*
 * Shows a cancel/OK dialog under one shared ProPanel object, finding that panel or creating it
 * from a prefab in Start. DisplayMessage fills child widgets by name and wires each button to the
 * sender's method, then to onClickDestroy. Closing by button or by Escape tells the parent
 * ProPanelViewController, then destroys the dialog.
 */
using UnityEngine;

public class CancelOKButtonViewController : MonoBehaviour {
	private GameObject	proPanel;
	
	public CancelOKButtonViewController()
	{
		
	}
	
	void Start()
	{
		// When no ProPanel is found, the prefab is loaded and renamed so later Find calls reuse
		// it.
		proPanel		=	GameObject.Find("ProPanel");
		
		if(!proPanel)
		{
			proPanel 		= 	Instantiate(Resources.Load("Prefabs/Messages/ProPanel")) as GameObject;
			proPanel.name 	= 	"ProPanel";
		}
		
		// Reparenting can change local scale and position, so both are reset to the panel's
		// origin.
		transform.parent		= proPanel.transform;
		transform.localScale 	= new Vector3(1, 1, 1);
		transform.localPosition = Vector3.zero;
	}
	
	public void DisplayMessage(string header, string msg, string cancel, string ok, string picture, MonoBehaviour sender, string cancelMethod,  string okMethod)
	{
		Transform[] children = GetComponentsInChildren<Transform>(); 			    //  Get all of this vc's child Transforms
		
		foreach (Transform child in children) 												//  For each child (Not just immediate children):
		{
			if(child.name == "header")
			{
				child.GetComponent<UILabel>().text = header;
			}
			else if(child.name == "message")
			{
				child.GetComponent<UILabel>().text = msg;
			}
			else if(child.name == "cancel")
			{
				child.GetComponent<UILabel>().text = cancel;
				
				// The sender's handler is added before onClickDestroy.
				EventDelegate cancelEvent  		= new EventDelegate(sender, cancelMethod);
				child.GetComponent<UIButton>().onClick.Add(cancelEvent);
				
				EventDelegate cancelDestroy  	= new EventDelegate(this, "onClickDestroy");
				child.GetComponent<UIButton>().onClick.Add(cancelDestroy);
			}
			else if(child.name == "ok")
			{
				child.GetComponent<UILabel>().text = ok;
				
				EventDelegate okEvent  			= new EventDelegate(sender, okMethod);
				child.GetComponent<UIButton>().onClick.Add(okEvent);

				EventDelegate okDestroy  		= new EventDelegate(this, "onClickDestroy");
				child.GetComponent<UIButton>().onClick.Add(okDestroy);	
			}
			else if(child.name == "pic")
			{
				// If nothing at that Resources path loads as a Texture, mainTexture becomes null.
				child.GetComponent<UITexture>().mainTexture = Resources.Load(picture) as Texture;
			}
		}
	}
	
	public void onClickDestroy()
	{
		// Searches upward from this dialog, reaching the ProPanel it was parented to in Start.
		ProPanelViewController proPanel = GetComponentInParent<ProPanelViewController>();
		if(proPanel)
			proPanel.onClickDestroy();
		else
			D.error("no vc");
			
		Destroy(gameObject);
	}
	
	void Update()
	{
		// Escape closes the dialog without calling either of the sender's methods.
		bool escape = Input.GetKeyDown(KeyCode.Escape);
		if (escape)
			onClickDestroy();
	}
}
