/*
 * Turns taps on the menu ad into actions. A ray from the first touch that hits the ad opens its
 * store link, and one that hits the close button hides this object and lets the next scene load.
 * Taps are ignored while the more-games or exit page is showing.
 */
using UnityEngine;

public class MenuAdButtonHandler : MonoBehaviour {
    
    public Camera MainCamera;
    public GameObject MenuAd;
    public GameObject CloseButton;
    
    private Ray ray;
    private RaycastHit hit;
    private Vector3 touchPosition;
    
    void Start() {
        if (!MainCamera) {
            MainCamera = Camera.main;
        }
    }
    void Update () {
			if(PromiseAdsManager.Instance.IsMoreGamesShowing || PromiseAdsManager.Instance.IsExitShowing)
			{
					return;
			}
			
			if (Input.touchCount <= 0) {
				return ;
			}
			
			touchPosition = Input.GetTouch(0).position;
			
			ray = MainCamera.ScreenPointToRay(touchPosition);
			
			// Acts only in a frame where a touch is present and mouse button 0 went down in that
			// same frame.
			if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
			{
					if(hit.collider.gameObject == MenuAd)
					{
							PromiseAdsManager.Instance.LoadMarketURL();
					}
					
					else if (hit.collider.gameObject == CloseButton)
					{
							gameObject.SetActive (false);
							PromiseAdsManager.Instance.CloseMenuAd();
					}
			}
	}
	
	
}
