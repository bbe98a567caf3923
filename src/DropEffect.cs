using UnityEngine;

public class DropEffect : MonoBehaviour {

	public GameObject[] conePush;
	public GameObject shadow;
	public float delay;

	public GameObject DustEffect;

	// Use this for initialization
	void Awake () {
		// Dust stays hidden from load.
		DustEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Fades the shadow to full opacity over 2 seconds, after a pause of delay seconds.
		iTween.FadeTo(shadow.gameObject,iTween.Hash("alpha",1,"delay",delay,"time",2));
	}


}
