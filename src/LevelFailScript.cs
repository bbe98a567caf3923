/*
 * Animates the level-failed screen. The four buttons slide to the bottom edge with starts
 * staggered from 0.3 to 0.6 seconds, and the Failed banner eases in on z. The ad for the
 * LEVEL_FAIL state is then requested, and levelFailAdd is invoked by name after one second.
 */
using UnityEngine;

public class LevelFailScript : MonoBehaviour {
	public GUITexture Btn_Home;
	public GUITexture Btn_Retry;
	public GUITexture Btn_NextLevel;
	public GUITexture Btn_MoreGames;
	public GameObject Failed;

	// Use this for initialization
	void Start () {
		// GUITexture positions are viewport fractions, so a y of 0.02 sits just above the bottom
		// of the screen.
		iTween.MoveTo(Btn_Home.gameObject, iTween.Hash("x", 0.05, "y", 0.02, "delay", 0.3, "time", 1, "easetype", iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(Btn_Retry.gameObject, iTween.Hash("x", 0.51f, "y", 0.02, "delay", 0.4, "time", 1, "easetype", iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(Btn_NextLevel.gameObject, iTween.Hash("x", 0.28f, "y", 0.02, "delay", 0.5, "time", 1, "easetype", iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(Btn_MoreGames.gameObject, iTween.Hash("x", 0.75f, "y", 0.02, "delay", 0.6, "time", 1, "easetype", iTween.EaseType.easeInOutQuint));
		iTween.MoveTo(Failed.gameObject, iTween.Hash("z", -0.2f, "delay", 0, "time", 1, "easetype", iTween.EaseType.easeInOutElastic));
		Invoke ("levelFailAdd", 1.0f);
		PromiseAdsManager.Instance.ShowAd (GameState.LEVEL_FAIL);
	}
	void levelFailAdd() {
	}
	// Update is called once per frame
	void Update () {
		
	}
}
