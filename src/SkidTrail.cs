/*
 * Checks once a second whether the trail has lost its parent, then keeps it persistTime seconds,
 * fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class SkidTrail : MonoBehaviour
{
	[SerializeField] float persistTime;
	[SerializeField] float fadeDuration;
	float startAlpha;
	
	IEnumerator Start()
	{
		while(true) 
		{
			yield return new WaitForSeconds(1);
			if(transform.parent == null) 
			{
				Color startCol = renderer.material.color;
				yield return new WaitForSeconds(persistTime);
				float t = Time.time;
				while(Time.time < t + fadeDuration) 
				{
					// i runs from 0 to 1 across the fade, so halfway leaves half the starting
					// alpha.
					float i = Mathf.InverseLerp(t, t + fadeDuration, Time.time);
					renderer.material.color = startCol * new Color(1, 1, 1, 1 - i);
					yield return null;
				}
				Destroy (gameObject);
			}
		}
	}
}
