using UnityEngine;

public class CarLand : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider Land)
	{
		print("Landing");
		// On landing, the cinematic camera hands back to the follow camera and normal speed.
		CameraCinematic.cinema.GameView();
		
	}
}
