using UnityEngine;

public class Suspension: MonoBehaviour
{
	public Wheel wheel;
    private Vector3 originalPosition;

	// Use this for initialization
	void Start ()
	{
        originalPosition = transform.localPosition;
        
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The object is moved from its start position along its up axis by the wheel's spring
		// value.
		transform.localPosition = originalPosition+wheel.suspensionSpringPos*transform.up;
		
		
	}
    
}
