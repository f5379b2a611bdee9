using UnityEngine;

public class PlayerWayPoint : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		
	}
		
	// Update is called once per frame
	void Update () {

	}
}
