using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the player's car: PathNumber counts the distinct "Path"-tagged markers it has entered in this
/// level.
/// </summary>
public class Path_Follow : MonoBehaviour {

	public static Path_Follow PathRefScript;
	public int PathNumber;
	private List<GameObject> passedMarkers = new List<GameObject>();

	void Awake () {
		PathRefScript = this;
	}

	void OnTriggerEnter(Collider marker)
	{
		if(marker.gameObject.tag == "Path" && !passedMarkers.Contains(marker.gameObject))
		{
			passedMarkers.Add(marker.gameObject);
			PathNumber = passedMarkers.Count;
		}
	}
}
