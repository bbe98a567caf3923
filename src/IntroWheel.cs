/*
 * Spins an intro car wheel about its local x axis at 1000 degrees per second while titleCam is set
 * and the menu is unfinished.
 */
using UnityEngine;

public class IntroWheel : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (StaticVariables.titleCam == true)
        {
            if (StaticVariables.menuComplete == false)
            {
                gameObject.transform.Rotate(Vector3.right, Time.deltaTime * 1000);
            }
			if (gameObject.tag == "FrontWheel" && StaticVariables.menuComplete == false) {
                // Front wheels also ease toward a 45-degree steering angle each frame.
                gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.Euler(0, 45, 0), Time.deltaTime);
            }
        }
	}
}
