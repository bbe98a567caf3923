using UnityEngine;

public class menuAdd : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// This logs to the console once, when this object starts.
		print ("menu add calling");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
