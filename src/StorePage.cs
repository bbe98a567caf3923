/*
 * Animates the store screen into place when it starts. Buttons, panels and the title slide to
 * fixed spots, and the backing panel fades to half opacity. All tweens are started from Start, and
 * Update does nothing.
 */
using UnityEngine;

public class StorePage : MonoBehaviour {

	/// <summary>
	/// Each of these must be assigned in the inspector, because Start uses every one.
	/// </summary>
	public GUITexture Btn_Home, Btn_MoreGames, Btn_BuyNoAds, Btn_BuyCars, Btn_BuyLevels, noAdsPanel, buyCarsOanel, buyLevelsPanel;
	public GUITexture storePanel, storeTitle;
	// Use this for initialization
	void Start () 
	{
		// The x and y values are viewport fractions from zero to one. A one-second move after a
		// 0.1 second delay ends at (0.12, 0.02).
		iTween.MoveTo(Btn_Home.gameObject,iTween.Hash("x",0.12,"y",0.02,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_MoreGames.gameObject,iTween.Hash("x",0.645,"y",0.02,"delay",0.2,"time",1,"easetype",iTween.EaseType.easeInOutSine));

		// The panels move with no delay in half a second, so they settle before the buttons.
		iTween.MoveTo(noAdsPanel.gameObject,iTween.Hash("x",0.3,"y",0.46,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(buyCarsOanel.gameObject,iTween.Hash("x",0.14,"y",0.2,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(buyLevelsPanel.gameObject,iTween.Hash("x",0.46,"y",0.2,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeInOutSine));

		// The buttons' delays step from 0.1 to 0.3, so they arrive one after another. A z of one
		// draws them above the panels.
		iTween.MoveTo(Btn_BuyNoAds.gameObject,iTween.Hash("x",0.52, "y" ,.523, "z", 1, "delay",0.1,"time",1,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_BuyCars.gameObject,iTween.Hash("x",0.36, "y" ,.2654, "z", 1, "delay",0.2,"time",1,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_BuyLevels.gameObject,iTween.Hash("x",0.682, "y" ,.264, "z", 1, "delay",0.3,"time",1,"easetype",iTween.EaseType.easeInOutSine));

		iTween.MoveTo(storeTitle.gameObject,iTween.Hash("x",0.45,"y",0.92,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeInOutSine));

		// The backing panel fades to alpha 0.5 over one second.
		iTween.FadeTo(storePanel.gameObject,iTween.Hash("alpha",0.5,"delay",0,"time",1,"easetype",iTween.EaseType.easeInOutSine));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
