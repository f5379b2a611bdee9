using UnityEngine;

/// <summary>
/// Placeholder behaviour: both Unity callbacks are empty.
/// </summary>
public class Stadium6 : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
