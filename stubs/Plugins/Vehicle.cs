// Stand-ins for the vehicle pieces (CarController and Wheel) and the breakable pane (BreakGlass).
// CarController pushes its Rigidbody along its forward and turns it by the steer angle while it
// moves; the speed, gear and revs figures follow from the body's speed.
using System;
using UnityEngine;

public class CarController : MonoBehaviour
{
    public float maxSteerAngle = 30, topSpeed = 30, power = 20;
    public int NumGears = 5;

    public float CurrentSteerAngle { get; private set; }
    public float AccelInput { get; private set; }
    public float CurrentSpeed { get { return rigidbody.velocity.magnitude; } }
    public int GearNum { get { return Math.Min((int)(CurrentSpeed / topSpeed * NumGears), NumGears - 1); } }
    public float RevsFactor { get { return Mathf.Clamp01(CurrentSpeed / topSpeed * NumGears - GearNum); } }

    public void Move(float steer, float accel)
    {
        CurrentSteerAngle = Mathf.Clamp(steer, -1, 1) * maxSteerAngle;
        AccelInput = Mathf.Clamp(accel, -1, 1);
        Rigidbody body = rigidbody;
        if (body.isKinematic) return;
        body.AddForce(transform.forward * AccelInput * power, ForceMode.Acceleration);
        float ahead = Vector3.Dot(body.velocity, transform.forward);
        if (Math.Abs(ahead) < 0.1f) return;
        Quaternion turn = Quaternion.Euler(0, CurrentSteerAngle * Math.Sign(ahead) * Time.deltaTime, 0);
        transform.rotation = transform.rotation * turn;
        body.velocity = turn * body.velocity;
    }
}

public class Wheel : MonoBehaviour
{
    public CarController car;
    public Transform wheelModel;
    public float suspensionSpringPos;
}

public class BreakGlass : MonoBehaviour
{
    /// <summary>The pane breaks: it is no longer drawn and no longer stops anything.</summary>
    public void BreakIt()
    {
        renderer.enabled = false;
        GetComponent<Collider>().enabled = false;
    }
}
