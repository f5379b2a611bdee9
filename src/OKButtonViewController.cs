/*
 * Start finds the shared panel by name, or loads one from Resources, and parents the box under it.
 * DisplayMessage matches children by name to fill the header, message and picture and to wire OK.
 * OK destroys the enclosing panel, when the box sits under one, and then the box.
 */
using UnityEngine;

/// <summary>
/// Message box with one OK button; it parents itself under the shared "ProPanel". OK calls the
/// sender's method, when one is given, then closes the panel.
/// </summary>
public class OKButtonViewController : MonoBehaviour {
	private GameObject proPanel;

	void Start()
	{
		proPanel = GameObject.Find("ProPanel");
		if(!proPanel)
		{
			// Named here so that later boxes find this panel instead of loading another.
			proPanel = Instantiate(Resources.Load("Prefabs/Messages/ProPanel")) as GameObject;
			proPanel.name = "ProPanel";
		}

		transform.parent = proPanel.transform;
		// Reparenting keeps the world transform, so unit scale and centre are reset locally.
		transform.localScale = new Vector3(1, 1, 1);
		transform.localPosition = Vector3.zero;
	}

	public void DisplayMessage(string header, string msg, string picture)
	{
		DisplayMessage(header, msg, picture, null, null);
	}

	public void DisplayMessage(string header, string msg, string picture, MonoBehaviour sender, string okMethod)
	{
		Transform[] children = GetComponentsInChildren<Transform>();

		foreach (Transform child in children)
		{
			if(child.name == "header")
			{
				child.GetComponent<UILabel>().text = header;
			}
			else if(child.name == "message")
			{
				child.GetComponent<UILabel>().text = msg;
			}
			else if(child.name == "ok")
			{
				if(sender)
					child.GetComponent<UIButton>().onClick.Add(new EventDelegate(sender, okMethod));
				// Added after the sender's handler, so that method runs before the box goes.
				child.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "onClickDestroy"));
			}
			else if(child.name == "pic")
			{
				child.GetComponent<UITexture>().mainTexture = Resources.Load(picture) as Texture;
			}
		}
	}

	public void onClickDestroy()
	{
		ProPanelViewController proPanel = GetComponentInParent<ProPanelViewController>();
		if(proPanel)
			proPanel.onClickDestroy();

		Destroy(gameObject);
	}
}
