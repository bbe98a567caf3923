/*
 * Starts the car-selection intro by calling the shared CarSelection instance, which CarSelection
 * assigns in its own Start.
 */
using UnityEngine;

public class CameraPath : MonoBehaviour
{
    void Start()
	{
		CarSelection.CarChoice.CarSelectionMenuIN();
	}
	
	void Update()
	{
	
	}
}
