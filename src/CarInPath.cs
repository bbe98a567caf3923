using UnityEngine;

/// <summary>
/// Carries no logic of its own.
/// </summary>
public class CarInPath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
