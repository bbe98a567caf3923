/*
 * Breaks every Glass-tagged object in the scene at once, either while the B key is held or when a
 * Player-tagged collider enters this trigger. Both paths call BreakIt on each object's BreakGlass
 * component.
 */
using UnityEngine;

public class CallBreakIt : MonoBehaviour {

	public GameObject[] glassObjects;
	// Use this for initialization
	void Start () {
		
		// The list is captured once at Start, so glass created later is not included.
		glassObjects = GameObject.FindGameObjectsWithTag("Glass");
	}
	
	// Update is called once per frame
	void Update () {

		// GetKey is true on every frame the key is held, so BreakIt is called once per frame
		// during the press.
		if(Input.GetKey(KeyCode.B))
		{
			for(int i=0;i<glassObjects.Length;i++)
			{
				glassObjects[i].gameObject.GetComponent<BreakGlass>().BreakIt();
			}
		}
	}
	void OnTriggerEnter(Collider CarHit)
	{
		if(CarHit.gameObject.tag=="Player")
		{
		   this.BreakGlass();
		}
	}
	void BreakGlass()
	{
		for(int i=0;i<glassObjects.Length;i++)
		{
			glassObjects[i].gameObject.GetComponent<BreakGlass>().BreakIt();
		}
	}
}
