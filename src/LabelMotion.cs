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
		// PingPong(2, t) returns 2 while t is at least 2, and before that counts 2 down toward 0
		// and back up, so the label settles at y = 2.
		pingPongY = Mathf.PingPong (2.0f, Time.time);
        Debug.Log(pingPongY);
		// The Lerp eases y about deltaTime of the remaining gap per frame instead of jumping
		// there.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, Mathf.Lerp(gameObject.transform.position.y, pingPongY , Time.deltaTime), gameObject.transform.position.z);
	}
}
