using UnityEngine;

/// <summary>
/// Added by GameManager to each obstacle under "VLC": the player's car hitting it plays the hit
/// sound there.
/// </summary>
public class VLC : MonoBehaviour {

	void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag == "Player")
		{
			AudioSource.PlayClipAtPoint(GameManager.gameManager.vlcSound, transform.position);
		}
	}
}
