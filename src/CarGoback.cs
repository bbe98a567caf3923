using UnityEngine;

public class CarGoBack : MonoBehaviour {

	public Transform CarInitial;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider Trig)
	{
		if(Trig.gameObject.tag == "CarModels")
		{
			// Returns garage cars that leave the display path to the given start point.
			Trig.gameObject.transform.position = CarInitial.position;		
		}
	}
}
