using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles the sprites onto the target's GUI texture for as long as the object stays enabled.
/// </summary>
public class GuiTextureAnimation : MonoBehaviour {
    public GameObject _target;
	public Sprite[] _loading;
	public float delay = .1f;
	public bool calledCT = false;
    void OnEnable()
    {
        StartCoroutine("ChangeTexture");
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }
	IEnumerator ChangeTexture() 
	{
		for (int i = 0; i < _loading.Length; i++) {
			_target.guiTexture.texture = _loading[i].texture;
			yield return new WaitForSeconds(delay);
		}
		// Restarting the coroutine loops the animation forever; an empty sprite array waits a
		// frame before each restart.
		if (_loading.Length == 0) yield return null;
		StartCoroutine("ChangeTexture");

	}

}
