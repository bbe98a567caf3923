/*
 * Each frame, checks whether levelNameLoad has fully streamed, then loads that level after a
 * half-second delay.
 */
using UnityEngine;
using System.Collections;

public class LoadingGame : MonoBehaviour
{
	public static string levelNameLoad;

	void Start ()
	{
	}

	void Update ()
	{

	if (Application.GetStreamProgressForLevel(levelNameLoad) == 1) 
	{
			StartCoroutine (Loading(0.5f));
		}
	
	}

	IEnumerator Loading (float load)
	{
		yield return new WaitForSeconds (load);
		Application.LoadLevel(levelNameLoad);
	}
}
