using UnityEngine;

/// <summary>
/// The parking bar on "BarSlider": ValuePassed is its fill, from 0 to 100.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public static float ValuePassed;
}
