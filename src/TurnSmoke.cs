/*
 * Shows drift smoke once an object tagged Player leaves this trigger. The smoke starts hidden and
 * is never hidden again here.
 */
using UnityEngine;

public class TurnSmoke : MonoBehaviour {
	
	public GameObject driftSmoke;
	
	void Awake ()
	{
		// The smoke is hidden before any trigger event can run.
		driftSmoke.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerExit (Collider smokeDrift)
	{
		if (smokeDrift.gameObject.tag == "Player")
		{
			driftSmoke.gameObject.SetActive(true);
		}
	}
}
