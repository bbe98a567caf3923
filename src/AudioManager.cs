/*
 * Plays the scene's background music through the AudioSource attached to this object. The first
 * enabled instance is published as the static `_manager`, and only that instance clears it when
 * disabled. Start takes the clip from the GameManager object when one exists. It changes the clip
 * and starts playback only when needed, so a clip that is already playing carries on
 * uninterrupted.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioClip _audio;
    public static AudioManager _manager;
    public bool loopOff;

    void OnEnable()
    {
        // Only the first enabled instance claims the static slot; later instances leave it
        // unchanged.
        if (_manager == null)
        {
            _manager = this;
        }
    }

    void OnDisable()
    {
        // The check stops a second instance from clearing a slot that belongs to another instance.
        if (_manager == this)
        {
            _manager = null;
        }
    }
	// Use this for initialization
	void Start () {
        // If no GameManager object exists, the clip assigned in the inspector is kept.
        GameObject tempObj = GameObject.Find("GameManager");
        if (tempObj != null)
        {
            _audio = tempObj.GetComponent<GameManager>().BackgroundSound;
        }

        // Looping is only ever switched off here; with loopOff false, the AudioSource keeps its
        // own loop setting.
        if (loopOff)
        {
            audio.loop = !loopOff;
        }

        if (audio.clip != _audio)
        {
            audio.clip = _audio;
        }

        if (!audio.isPlaying)
        {
            audio.Play();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
