/*
 * Switches between the follow camera rig and a CCTV camera, and sets the time scale to match. C
 * forces the slow-motion cinematic view and V restores the normal view. CinemaCam is called from
 * outside, enters the cinematic view, and returns to the game view after three seconds of game
 * time. The static `cinema` reference lets other scripts reach the single instance after its
 * Start.
 */
using UnityEngine;
using System.Collections;

public class CameraCinematic : MonoBehaviour {

	public static CameraCinematic cinema;
	private GameObject CamCinematic;
	private GameObject CamFollow;
	private GameObject camPosi;
	
	private bool FollowCam;
	// Use this for initialization
	void Start () {
		cinema = this;
		
		CamFollow = GameObject.Find("Car Camera Rig");
		CamCinematic = GameObject.Find("CCTV Camera");
		camPosi = GameObject.Find("2_CamPosi");
		// The CCTV camera starts hidden, so play always begins on the follow rig.
		CamCinematic.gameObject.SetActive(false);	
		FollowCam = true;
	}
	
	// Update is called once per frame
	void Update () {
			
		if(Input.GetKey(KeyCode.C))
		{
			CamFollow.gameObject.SetActive(false);
			CamCinematic.gameObject.SetActive(true);
			Time.timeScale = 0.3f;
		}
		if(Input.GetKey(KeyCode.V))
		{
			CamFollow.gameObject.SetActive(true);
			CamCinematic.gameObject.SetActive(false);
			Time.timeScale = 1;
		}
	}
	
	public void CinemaCam()
	{
		CamFollow.gameObject.SetActive(false);
		CamCinematic.gameObject.SetActive(true);
		Time.timeScale = 0.3f;
		FollowCam = false;
		// WaitForSeconds runs on scaled time, so at timeScale 0.3 these three seconds last about
		// ten real seconds.
		StartCoroutine(changeCam(3));

	}
	
	public void GameView()
	{
		if(CarLift._camPosi)
		{
			print("Position Changed");
			// Only when CarLift flagged this level is the CCTV camera moved to the "2_CamPosi"
			// spot, ready for its next use.
			CamCinematic.transform.position = camPosi.transform.position;
		}
		CamFollow.gameObject.SetActive(true);
		CamCinematic.gameObject.SetActive(false);	
		Time.timeScale = 1;
		FollowCam = true;
	}
	IEnumerator changeCam(float Camsec)
	{
		if(!FollowCam)
		{
			yield return new WaitForSeconds(Camsec);
			
			// The switch back is skipped if something has already restored normal speed.
			if(Time.timeScale < 1)
			{
				GameView();
			}
			
		}

	}
}
