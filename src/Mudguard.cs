using UnityEngine;

public class Mudguard : MonoBehaviour
{
    public Wheel wheel;
    private Quaternion originalRotation;
    private Vector3 offset;

    void Start()
    {
        originalRotation = transform.localRotation;
        // The offset is captured once in the car's space, so the guard follows the wheel's position
        // and the car's turn without taking the wheel's spin.
        offset = wheel.car.transform.InverseTransformDirection(transform.position - wheel.wheelModel.transform.position);
    }

    void Update()
    {
        // Only the steer angle is added on top of the starting rotation.
        transform.localRotation = originalRotation*Quaternion.Euler(0f,wheel.car.CurrentSteerAngle,0f);
        transform.position = wheel.wheelModel.transform.position+wheel.car.transform.TransformDirection(offset);
    }


}
