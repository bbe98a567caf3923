using UnityEngine;

public class AiTrigger : MonoBehaviour {
	private CarController carSpeed;
	
	// Use this for initialization
	void Start () {
		// Requires a CarController on the same GameObject.
		carSpeed = gameObject.GetComponent<CarController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.name == "SpeedTrigger")
		{
		}
		if(Col.gameObject.name == "StopTrigger")
		{
			// Making the body kinematic takes it out of physics, so it stops moving.
			gameObject.rigidbody.isKinematic = true;
		}
	}
}
