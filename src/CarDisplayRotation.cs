/*
 * Lets the player spin the displayed car by dragging. Drag input rotates an invisible helper
 * object around the vertical axis. Each frame, the static `_parentToRotateByUser` (set by
 * CarSelection to the current car) is slerped toward the helper's rotation, so the car turns
 * smoothly instead of snapping.
 */
using UnityEngine;

public class CarDisplayRotation : MonoBehaviour {

    private bool forMobile;
    public static GameObject _parentToRotateByUser;
    private GameObject _rotationTarget;

    private bool canRotate;
	// Use this for initialization
	void Start () {
        // Because this is fixed to true, the touch branch below runs and the mouse branch does
        // not.
        forMobile = true;
        // The helper exists only to accumulate the target rotation; it is never rendered.
        _rotationTarget = new GameObject();
        canRotate = true;
	}
	
	// Update is called once per frame
	void Update () {

        if (forMobile)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    // Each pixel of horizontal drag adds 6 degrees, so a 10-pixel move turns the
                    // target by 60°.
                    _rotationTarget.transform.Rotate(-Vector3.up, touch.deltaPosition.x * 6);
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                _rotationTarget.transform.Rotate(-Vector3.up, Input.GetAxis("Mouse X") * 6);
            }
        }
        
        if (canRotate)
        {
            // A factor of deltaTime·10 closes about 17% of the angle per frame at 60 fps.
            _parentToRotateByUser.transform.rotation = Quaternion.Slerp(_parentToRotateByUser.transform.rotation, _rotationTarget.transform.rotation, Time.deltaTime*10);
        }
	}
}
