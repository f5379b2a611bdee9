using UnityEngine;

/// <summary>
/// The shared "ProPanel" that store panels and message boxes sit under; closing it closes them all.
/// </summary>
public class ProPanelViewController : MonoBehaviour {

	public void onClickDestroy() {
		Destroy(gameObject);
	}
}
