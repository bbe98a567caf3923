/*
 * Makes this transform chase a target from a fixed offset and keep looking at it. About one second
 * after play begins, it also slowly widens the offset.
 */
using UnityEngine;
using System.Collections;

public class CameraCarFollow : MonoBehaviour
{
	public Transform target;
	bool zoomInNow;
	void Start()
	{
		zoomInNow = false;
	}
	void Update()
	{
		
		Vector3 wantedPosition;
		// TransformPoint puts the offset in the target's local space, so "behind" follows the
		// target's facing. With defaults the offset is 3 up and 3 back.
		if (followBehind)
			wantedPosition = target.TransformPoint(0, height, -distance);
		else
			wantedPosition = target.TransformPoint(0, height, distance);
		// Scaling by damping (5) closes roughly 5·deltaTime of the gap per frame. At 60 fps that
		// is about 8%.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
		if (smoothRotation)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt(target, target.up);
		
		// A fresh coroutine is started on every frame, so zoomInNow becomes true one second after
		// the first Update.
		StartCoroutine(ZoomIn(1));
		
		if(zoomInNow)
		{
			// distance drifts toward 20 and height toward 40 at small rates, giving a gradual
			// pull-out over many seconds.
			distance = Mathf.Lerp (distance,20f,Time.deltaTime*0.25f);
			height = Mathf.Lerp (height,40,Time.deltaTime*0.1f);
			
		}
	}
	
	IEnumerator ZoomIn(float Sec)
	{
		yield return new WaitForSeconds(Sec);
		zoomInNow = true;
	}
	
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f;
}
