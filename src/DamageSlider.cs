/*
 * Animates a damage bar that shrinks from width 100 in 1-pixel steps, using a coroutine that
 * restarts itself until the current damage level's floor is reached.
 */
using UnityEngine;
using System.Collections;

public class DamageSlider : MonoBehaviour {

    public GUITexture _damageSlider;

	public static DamageSlider _damageDisplay;
	public float _damageRate;

	// Use this for initialization
	void Start () {
		_damageDisplay=this;
        // The bar starts at width 100 to match the _damageRate set below.
        _damageSlider.pixelInset = new Rect(0, 0, 100, _damageSlider.pixelInset.height);
			_damageRate=100;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DamageReport()
	{
		if(StaticVariables._carDamage==30)
		{
			// Each call starts a new chain, so repeated reports at the same damage level run
			// several chains at once.
			StartCoroutine(MinusDamage( 0.05f));
		}
		else if(StaticVariables._carDamage==60)
		{
			StartCoroutine(MinusDamage( 0.1f));
		}
		else if(StaticVariables._carDamage==100)
		{
			StartCoroutine(MinusDamage( 0.1f));
		}
	}
	IEnumerator MinusDamage(float sec)
	{
		yield return new WaitForSeconds(sec);
		// At damage 30 the chain stops at 70: from 71 it drops to 70, and the next check fails. At
		// 60 it stops at 40.
		if((StaticVariables._carDamage==30)&&(_damageRate>70))
		{
			_damageRate--;
            _damageSlider.pixelInset = new Rect(0, 0, _damageRate, _damageSlider.pixelInset.height);
			StartCoroutine(MinusDamage( 0.05f));
		}
		else if((StaticVariables._carDamage==60)&&(_damageRate>40))
		{
			_damageRate--;
            _damageSlider.pixelInset = new Rect(0, 0, _damageRate, _damageSlider.pixelInset.height);
			StartCoroutine(MinusDamage( 0.05f));
		}
		else if( (StaticVariables._carDamage==100)&&(_damageRate>=0) )
		{
			_damageRate--;
            _damageSlider.pixelInset = new Rect(0, 0, _damageRate, _damageSlider.pixelInset.height);
			// At damage 100 the loop keeps going while the rate is >= 0, so it ends after the step
			// to -1. When the width hits 0 the height is also zeroed, and later rects copy that
			// zero height.
			if(_damageSlider.pixelInset.width==0)
			{
                _damageSlider.pixelInset = new Rect(0, 0, _damageRate, 0);
			}
			StartCoroutine(MinusDamage( 0.01f));
		}
	}
}
