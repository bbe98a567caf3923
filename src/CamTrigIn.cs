/*
 * Eases the "Pivot" camera object toward a closer framing while something is inside this trigger.
 * Level12 uses its own target position and a 15° pitch; other levels use a level rotation. Leaving
 * the trigger keeps the easing running for two more seconds before it stops.
 */
using UnityEngine;
using System.Collections;

public class CamTrigIn : MonoBehaviour {

	private GameObject cameraPivot;
	
	private Vector3 cameraInitial;
	private Vector3 cameraShift;
	private Vector3 cameraLvl12;
	
	private Quaternion cameraRotation;
	
	private bool cameraCheck;
	
	private bool lvl12;
	
	void Awake()
	{
		cameraPivot=GameObject.Find("Pivot");
		cameraShift = new Vector3(-0.03756598f,2.287961f,1.177412f);
		cameraLvl12 = new Vector3(-0.02605469f,5.648151f,-0.8035318f);
		cameraRotation = Quaternion.Euler(15,0,0);
	}
	// Use this for initialization
	void Start () 
	{
		// The level is checked once at Start, so this choice stays fixed for the life of the
		// scene.
		if(Application.loadedLevelName == "Level12")
		{
			lvl12 = true;
		}
		else
		{
			lvl12 = false;
		}
		cameraCheck = false;
		cameraInitial = cameraPivot.transform.position;
		print(lvl12);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(cameraCheck && !lvl12)
		{
			// Lerp with t = deltaTime moves the pivot a fraction of the remaining gap each frame.
			// At 60 fps that is about 1.7%, so it approaches the target smoothly and never
			// overshoots.
			cameraPivot.transform.localPosition=Vector3.Lerp(cameraPivot.transform.localPosition,cameraShift, Time.deltaTime);
			cameraPivot.transform.localRotation = Quaternion.Slerp(cameraPivot.transform.localRotation, Quaternion.Euler(0,0,0),Time.deltaTime);
		}
		if(cameraCheck &&lvl12)
		{
			cameraPivot.transform.localPosition=Vector3.Lerp(cameraPivot.transform.localPosition,cameraLvl12, Time.deltaTime);
			cameraPivot.transform.localRotation = Quaternion.Slerp(cameraPivot.transform.localRotation, cameraRotation,Time.deltaTime);
		}
	}

	void OnTriggerEnter()
	{
		cameraCheck = true;
	}
		
	void OnTriggerExit()
	{
		// Each exit starts its own two-second timer. An entry inside that window sets the flag
		// again, but a pending timer can still clear it.
		StartCoroutine(ExitCar(2));
	}
	
	IEnumerator ExitCar(float exitSec)
	{
		yield return new WaitForSeconds(exitSec);
		cameraCheck = false;
	}
}
