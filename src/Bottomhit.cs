using UnityEngine;

public class Bottomhit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter(Collider bottomhit)
	{
		// Any trigger touching a Ground-tagged collider counts as a crash.
		if(bottomhit.gameObject.tag=="Ground")
		{
			GameManager.gameManager.Crash(false);
			print("bottom hit");
		}
	}
}
