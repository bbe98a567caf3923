/*
 * Rights a car that has been upturned and slow for waitTime seconds by lifting it one unit and
 * levelling it.
 */
using UnityEngine;
public class CarSelfRighting : MonoBehaviour
{
    float lastOkTime = 0;

    [SerializeField] float waitTime = 3;
    [SerializeField] float velocityThreshold = 1;
    void Update()
    {
        if (transform.up.y > 0 || rigidbody.velocity.magnitude > velocityThreshold)
        {
            lastOkTime = Time.time;
        }
        if (Time.time > lastOkTime + waitTime)
        {
            RightCar();
        }
    }
    void RightCar() 
    {
        transform.position += Vector3.up;
        // Keeps the heading but drops roll and pitch, since the up vector defaults to world up.
        transform.rotation = Quaternion.LookRotation(transform.forward);
    }
    }
