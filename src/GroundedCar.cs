using UnityEngine;

/// <summary>
/// Any trigger contact marks the car grounded; leaving any trigger clears it, even if another
/// trigger is still touching.
/// </summary>
public class GroundedCar : MonoBehaviour {
	
	public Vector3 OffsetPosition;
	public static GroundedCar GroundedVehicle = null;
	
	public bool isGrounded = false;
	
	// Use this for initialization
	void Start () {
		// The static points at whichever instance started last and is never cleared.
		GroundedVehicle = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider TrigGrounded){
		isGrounded = true;
	}
	
	void OnTriggerStay(Collider TrigGrounded){
		isGrounded = true;
	}
	
	void OnTriggerExit(Collider TrigAir){
		isGrounded = false;
	}
}
