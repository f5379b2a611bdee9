using UnityEngine;

public class MatchObjects : MonoBehaviour {
	
	/// <summary>
	/// Unity creates MonoBehaviours itself; this constructor does no setup.
	/// </summary>
	public MatchObjects() { }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
