/*
 * Starts an object 1 unit off its position on x and/or y, then tweens it back to the start after
 * delay seconds, with an optional looping scale tween.
 */
using UnityEngine;
using System.Collections;

public class MoveUIBase : MonoBehaviour {
	
	public bool xDir;
	public bool yDir;
	public bool left;
	public bool up;
	public bool scale;
	public bool ui;
	public float distance;
	public float time;
	public float delay;
	
	public float _val;
	private float _xVal;
	
	public iTween.EaseType effectType;
	public iTween.LoopType loopType;
	// Use this for initialization
	void Start () {
		
		// The coroutine is started first, but its first step waits delay seconds, so the offsets
		// below are applied before any tween begins.
		StartCoroutine("Call");
		
		if(xDir){
			
			Vector3 pos = transform.position;
			
			_val = pos.x;
			_xVal = pos.x;
			
			if(left){
				
				pos.x -= 1;
				
			}
			else{
				pos.x += 1;
			}
			
			transform.position = pos;
			
		}
		
		if(yDir){
			
			Vector3 pos = transform.position;
			
			_val = pos.y;
			
			if(up){
				
				pos.y += 1;
				
			}
			else{
				
				pos.y -= 1;
				
			}
			
			transform.position = pos;
			
		}
		
		if(scale){
			
			// _val here is whatever Start stored last: the start y when yDir is set, else the
			// start x when xDir is set, else its Inspector value.
			iTween.ScaleAdd(gameObject,iTween.Hash("x",_val,"y",_val,"time",time,"delay",delay,"looptype",loopType,"easetype",effectType));
			
		}
	}
	IEnumerator Call(){
			yield return new WaitForSeconds(delay);
			if(xDir){
				iTween.MoveTo(gameObject,iTween.Hash("x",_xVal,"looptype",loopType,"time",time,"easeType", effectType));
			}
			if(yDir){
				iTween.MoveTo(gameObject,iTween.Hash("y",_val,"looptype",loopType,"time",time,"easeType", effectType));
			}
	}
}
