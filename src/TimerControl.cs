using UnityEngine;

/// <summary>
/// Counts the level's time: scaled seconds since the level started plus the crash penalties.
/// </summary>
public class TimerControl : MonoBehaviour {

	public static float missionTimer;
	private float startTime;

	void Start () {
		startTime = Time.time;
		StaticVariables._penaltyTime = 0;
		missionTimer = 0;
	}
	
	void Update () {
		missionTimer = Time.time - startTime + StaticVariables._penaltyTime;
	}
}
