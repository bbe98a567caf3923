using UnityEngine;

public class TestScenes : MonoBehaviour {

	/// <summary>
	/// Public flags, one per kind of scene, are set in the Inspector.
	/// </summary>
	public bool isMenu, isLF, isLC,  isIngame;
	// Use this for initialization
	void Start () {
	
	}

	void OnGui ()
	{
	}
}
