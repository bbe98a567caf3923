using UnityEngine;

public class CarLift : MonoBehaviour {

	public static bool _camPosi;
	
	// Use this for initialization
	void Start () {
	
		// The static flag persists between scenes and is only ever set here, never cleared.
		if(Application.loadedLevelName == "Level13")
		{
			_camPosi = true;
		}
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
