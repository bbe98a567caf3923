/*
 * Eases the "Pivot" camera object back to the local position it had at Start, with a zero
 * rotation, while something is inside this trigger. It keeps easing for two seconds after exit and
 * then stops.
 */
using UnityEngine;
using System.Collections;

public class CameraTrigOut : MonoBehaviour {

	private GameObject cameraPivot;
	
	private Vector3 cameraInitial;
	private Vector3 cameraShift;
	
	private bool cameraCheck;
	
	void Awake()
	{
		cameraPivot=GameObject.Find("Pivot");
	}
	// Use this for initialization
	void Start () 
	{
		cameraCheck = false;
		// Recorded before any trigger fires, this is the home position that the pivot returns to.
		cameraInitial = cameraPivot.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(cameraCheck)
		{
			// Each frame covers a deltaTime fraction of the remaining distance, so the return
			// slows as it nears home.
			cameraPivot.transform.localPosition=Vector3.Lerp(cameraPivot.transform.localPosition,cameraInitial, Time.deltaTime);
			cameraPivot.transform.localRotation = Quaternion.Slerp(cameraPivot.transform.localRotation, Quaternion.Euler(0,0,0),Time.deltaTime);
		}
	}

	void OnTriggerEnter()
	{
		cameraCheck = true;
	}
		
	void OnTriggerExit()
	{
		StartCoroutine(ExitCar(2));
	}
	
	IEnumerator ExitCar(float exitSec)
	{
		yield return new WaitForSeconds(exitSec);
		cameraCheck = false;
	}
}
