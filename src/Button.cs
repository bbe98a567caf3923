/*
 * Clicking this object's collider waits 0.4 seconds, then spawns effectToPlay at effectPos, tilted
 * effectAngle degrees about X.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour 
{
	public Transform effectToPlay;
	public Vector3 effectPos;
	public float effectAngle;

	IEnumerator PlayEffect()
	{
		yield return new WaitForSeconds(0.4f);
		Instantiate (effectToPlay, effectPos, Quaternion.Euler (effectAngle,0,0));
	}

	void OnMouseDown()
	{
		StartCoroutine (PlayEffect());
	}

}
