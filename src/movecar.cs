using UnityEngine;

public class movecar : MonoBehaviour {
	
	public GameObject car;

	// Use this for initialization
	void Start () {
		// Only x is given, so y and z keep their values during the 10 s move.
		iTween.MoveTo(car.gameObject, iTween.Hash("x", 0.8, "time", 10, "delay", 0.1));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
