using UnityEngine;

/// <summary>
/// The steering wheel: a touch on it that moves sideways turns it about z, dragging right turns it
/// clockwise; with no touch on it the wheel turns back. SteerAngle runs from -1 to 1 and is
/// negative while the wheel is turned clockwise.
/// </summary>
public class steerworking : MonoBehaviour {

	public static float SteerAngle;
	public float maxAngle = 90f;
	public float returnSpeed = 5f;
	private float wheelAngle;

	void Start () {
		wheelAngle = 0f;
		SteerAngle = 0f;
	}
	
	void Update () {
		bool held = false;
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && guiTexture.GetScreenRect().Contains(touch.position))
			{
				held = true;
				wheelAngle = Mathf.Clamp(wheelAngle - touch.deltaPosition.x, -maxAngle, maxAngle);
			}
		}
		if(!held)
		{
			wheelAngle = Mathf.Lerp(wheelAngle, 0f, Time.deltaTime * returnSpeed);
		}
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
		SteerAngle = wheelAngle / maxAngle;
	}
}
