using UnityEngine;

public class IntegerTestLCLF : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// Runs the level-complete ad path as soon as the scene starts.
			PromiseAdsManager.Instance.ShowAd (GameState.LEVEL_COMPLETE);
	}
}
