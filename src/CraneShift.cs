/*
 * Slides the object back and forth along x from its starting position, using Mathf.PingPong at 5
 * units per second. The travel range is 20 in Level13 and 10 in every other scene.
 */
using UnityEngine;

public class CraneShift : MonoBehaviour {

	float Distance=5;
	private float tempx;
	private bool lvl13;

	// Use this for initialization
	void Start () {

		// The starting x is the fixed base; each frame sets x to this base plus an offset, so the
		// offsets never accumulate.
		tempx= transform.position.x;
        if(Application.loadedLevelName=="Level13")
        {
            lvl13=true;
        }
        else
        {
            lvl13=false;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (lvl13)
        {
            if (gameObject.tag == "CraneOpp")
            {
                // Objects tagged CraneOpp move as a mirror image. At t = 1 s, PingPong(5, 20) = 5,
                // so this object sits at base + 15 while the others sit at base + 5.
                Distance = 20 - Mathf.PingPong(Time.time * 5.0f, 20);
                Vector3 temp = gameObject.transform.position;
                temp.x = Distance + tempx;
                gameObject.transform.position = temp;
            }
            else
            {
                Distance = Mathf.PingPong(Time.time * 5.0f, 20);
                Vector3 temp = gameObject.transform.position;
                temp.x = Distance + tempx;
                gameObject.transform.position = temp;
            }
        }
        else
        {
            Distance = Mathf.PingPong(Time.time * 5.0f, 10);
            Vector3 temp = gameObject.transform.position;
            temp.x = Distance + tempx;
            gameObject.transform.position = temp;
        }

	}
}
