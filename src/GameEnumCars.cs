/*
 * Holds the PlayerPrefs key names used for unlock counts and score.
 */
using UnityEngine;

public class GameEnumCars : MonoBehaviour {

	public static string UnlockedLevels="Nolvl";
	public static string UnlockedCars="NoCar";

	public static string totalScore="NTN";
}
