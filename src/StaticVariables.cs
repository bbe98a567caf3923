using UnityEngine;

/// <summary>
/// Values shared across scenes. carSelected names the car prefab in Resources, "1_Car" until a
/// car is chosen; titleCam is true while the title camera runs.
/// </summary>
public class StaticVariables {

	public static string carSelected = "1_Car";
	public static string modeSelected;
	public static string levelSelected;
	public static string currentLevelName;

	public static int carNumber;
	public static int currentLevel;
	public static int levelScore;

	public static float levelTime;
	public static float _carDamage;
	public static float _penaltyTime;

	public static bool menuComplete;
	public static bool introWatched;
	public static bool titleCam = true;
	public static bool levelChosen;
	public static bool carChosen;
	public static bool tappedNextCar;
	public static bool gameComplete;
	public static bool gamePaused;
	public static bool _toppled;
}
