using UnityEngine;

public class CarLift : MonoBehaviour {

	public static bool _camPosi;
	
	// Use this for initialization
	void Start () {
	
		_camPosi = Application.loadedLevelName == "Level13";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider Fly)
	{
		print("fly");
		// Entering this trigger starts the cinematic slow-motion view.
		CameraCinematic.cinema.CinemaCam();
		
	}
}
