/*
 * On hitting obstacle or ExplosionArea objects, reports a crash to GameManager.
 */
using UnityEngine;

public class Crash : MonoBehaviour {
	bool explosionDamage;

	// Use this for initialization
	void Awake () {
		explosionDamage=false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter( Collision Crash)
	{
		if(Crash.gameObject.tag=="obstacle")
		{
			print("Smoke");
			// True once the car's up vector points level or downward.
			StaticVariables._toppled = transform.up.y <= 0;
			GameManager.gameManager.Crash(explosionDamage);
		}
		if(Crash.gameObject.tag=="ExplosionArea")
		{
			print("Explosion");
			explosionDamage=true;
			GameManager.gameManager.Crash(explosionDamage);
		}


	}
				
		
	
}
