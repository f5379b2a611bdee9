/*
 * Attaches this coin purchase view under a "ProPanel" object, creating one from a prefab if none
 * exists. Close buttons inside the view are wired to close the whole panel, while OK removes only
 * this view.
 */
using UnityEngine;

public class CoinIAPViewcontroller : MonoBehaviour {

    private GameObject proPanel;
    private GameObject userMessage;

	// Use this for initialization
    void Awake()
    {
        this.proPanel = GameObject.Find("ProPanel");
        if (!this.proPanel)
        {
            this.proPanel = Instantiate(Resources.Load("Prefabs/Messages/ProPanel")) as GameObject;
            this.proPanel.name = "ProPanel";
        }

        //parent to the latest proPanel
        transform.parent = this.proPanel.transform;

        // Setting transform.parent keeps the world transform, so the local scale and position are
        // reset to fit the panel.
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = new Vector3(0, 0, 0);

        Transform[] components = GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes this object and nested children, so every object named
        // "CloseXBtn" gets the handler; EventDelegate finds onClickClose by name, so renaming that
        // method breaks the wiring.
        foreach (Transform component in components)
        {
            if (component.name == "CloseXBtn")
            {
                EventDelegate ed = new EventDelegate(this, "onClickClose");
                component.GetComponent<UIButton>().onClick.Add(ed);
            }
        }
    }

    public void onClickOK()
    {
        Destroy(gameObject);
    }

    public void onClickClose()
    {
        // This searches this object and its ancestors, which after Awake's reparenting includes
        // the ProPanel.
        ProPanelViewController home = GetComponentInParent<ProPanelViewController>();

        if (home)
        {
            home.onClickDestroy();
        }
        else
        {
            D.error("no vc");
        }
    }

}
