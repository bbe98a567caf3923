using UnityEngine;

public class LabelMotion : MonoBehaviour {
	private Vector3 topPosi;
	private Vector2 initialPosi;
	public float pingPongY;
	// Use this for initialization
	void Start () {
		initialPosi = gameObject.transform.position;
		topPosi = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2.0f, gameObject.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		// PingPong(t, 2) counts up from 0 to 2 and back down, over and over, so the label bobs.
		pingPongY = Mathf.PingPong (Time.time, 2.0f);
        Debug.Log(pingPongY);
		// The Lerp eases y about deltaTime of the remaining gap per frame instead of jumping
		// there.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, Mathf.Lerp(gameObject.transform.position.y, pingPongY , Time.deltaTime), gameObject.transform.position.z);
	}
}
