using UnityEngine;

public class EdgePopUp : MonoBehaviour {

	public GameObject edgePopUp;
	
	// Use this for initialization
	void Awake () {
		// The popup stays hidden until the Player enters the trigger.
		edgePopUp.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider edgePOP)	
	{
		if(edgePOP.gameObject.tag=="Player")
		{
			edgePopUp.gameObject.SetActive(true);

			// The popup stays visible for 6 seconds, then fades out over 1 second.
			iTween.FadeTo(edgePopUp.gameObject,iTween.Hash("alpha",0,"delay",6,"time",1));
			
			
		}
	}

}
