using UnityEngine;

/// <summary>
/// The gear lever: a touch moving down on it chooses reverse, moving up chooses forward, and the
/// lever shows the choice. swipegear is true while reverse is chosen.
/// </summary>
public class changetexture : MonoBehaviour {

	public static bool swipegear;
	public Texture forwardTexture;
	public Texture reverseTexture;

	void Start () {
		swipegear = false;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Moved && guiTexture.GetScreenRect().Contains(touch.position))
			{
				if(touch.deltaPosition.y < 0)
				{
					swipegear = true;
				}
				else if(touch.deltaPosition.y > 0)
				{
					swipegear = false;
				}
				guiTexture.texture = swipegear ? reverseTexture : forwardTexture;
			}
		}
	}
}
