/*
 * Drops a car title into view when another script calls CarTitleActive through the static
 * `DropCarTitle`. Both the title and its dust effect start hidden. The title slides to its resting
 * height over 1.5 s and then turns on the dust effect.
 */
using UnityEngine;

public class CarTitileDrop : MonoBehaviour {

	public GameObject DustEffect;
	
	public static CarTitileDrop DropCarTitle;
	
	void Awake()
	{
		DustEffect.SetActive(false);
	}
	void Start () {
		
		DropCarTitle = this;
		// The object hides itself once Start has published the static reference, so callers can
		// still reach it later.
		this.gameObject.SetActive(false);
		DustEffect.SetActive(false);
	}
	
	public void CarTitleActive()
	{
		this.gameObject.SetActive(true);
		// Moves linearly to y 29.01397 over 1.5 s, naming Dust as the completion callback on this
		// object.
		iTween.MoveTo(this.gameObject,
		              iTween.Hash("y",29.01397,"delay",0,"time",1.5,"easetype",iTween.EaseType.linear,"oncomplete", "Dust","Oncompletetarget", gameObject));
	}
	
	 void Dust()
	{
		DustEffect.SetActive(true);
	}

}
