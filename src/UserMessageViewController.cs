/*
 * Message box that parents itself under the shared ProPanel and fills its header, message and ok
 * labels. It closes through the panel's ProPanelViewController when ok is clicked.
 */
using UnityEngine;

public class UserMessageViewController : MonoBehaviour
{	
	private GameObject proPanel;
	private Vector3 slot = new Vector3(0f, 0f, 1f);
	
	private void Awake()
	{
		proPanel = GameObject.Find("ProPanel");
		if(!proPanel)
			{
				proPanel = Instantiate(Resources.Load("Prefabs/Messages/ProPanel")) as GameObject;
				proPanel.name = "ProPanel";
			}
	}

	public void SetPosition(Vector3 pos)
	{
		transform.localScale = new Vector3(1f,1f,1f);
		transform.localPosition = pos;
	}

	public bool isShowing
	{
		get
		{
			// Reports showing whenever local x is below 1000, as after SetPosition(slot) has
			// placed it at x = 0.
			if(transform.localPosition.x < 1000)
				return true;
			return false;
		}
	}
	
	public void DisplayMessage(string header, string message, string footer)
	{
		transform.parent = proPanel.transform;
		SetPosition(slot);
		Transform[] kids = GetComponentsInChildren<Transform>();
		
		foreach(Transform  k in kids)
		{
			if(k.name == "header")
			{
				k.GetComponent<UILabel>().text = header;
			}
			else if(k.name == "message")
			{
				k.GetComponent<UILabel>().text = message;
			}
			else if(k.name == "ok")
			{
				k.GetComponent<UILabel>().text = footer;
				
				// The delegate names onClickClose by string, so renaming that method breaks the
				// button without a compile error.
				EventDelegate ed = new EventDelegate(this,"onClickClose");
				
				k.GetComponent<UIButton>().onClick.Add(ed);
			}
		}
		
		
		
	}
	
	public void onClickClose()
	{
		ProPanelViewController s = GetComponentInParent<ProPanelViewController> ();
		s.onClickDestroy(); //can't destroy self because no script stuff works.
	}
}
