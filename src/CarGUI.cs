using UnityEngine;
[RequireComponent(typeof(GUIText))]
public class CarGUI : MonoBehaviour
{
    /// <summary>
    /// CurrentSpeed is multiplied by this factor before being shown under the mph label.
    /// </summary>
    const float MphtoMps = 2.237f;
    public CarController car;

    // The format of the display text: speed in mph, gear, revs and throttle



	
    string display = "{0:0} mph \nGear: {1:0}/{2:0}\nRevs {3:0%}\nThrottle: {4:0%}\n";


    void Update()
    {

        // Set the GUIText to display the speed of the car, in the correct format, by getting the car's CurrentSpeed
        // property and converting it to string format using the number format found in 'display'
        object[] args = new object[5] { car.CurrentSpeed * MphtoMps, car.GearNum + 1, car.NumGears, car.RevsFactor, car.AccelInput };
        guiText.text = string.Format(display, args);
    }
}
