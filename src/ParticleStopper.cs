/*
 * After _delay seconds from Start, stops the legacy emitter on the second child (GetChild(1)) from
 * emitting.
 */
using UnityEngine;

public class ParticleStopper : MonoBehaviour 
{
	
		ParticleEmitter _particle;
		public float _delay;
		void Start () 
		{
				_particle = transform.GetChild (1).particleEmitter;


				Invoke("After",_delay);
		}
		
		void After()
		{
			_particle.emit = false;
		}
	
	
		void Update () 
		{
				
		}
}
