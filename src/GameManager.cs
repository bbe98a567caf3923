/*
 * Runs one gameplay level. On load it spawns the selected car at the scene's start marker, hides
 * the explosion, fire and penalty effects, and adds a VLC component to every child of the object
 * named VLC. Crash counts collision hits. Each of the first two hits adds a 15-second penalty and
 * refreshes the damage display, and a third hit fails the level. A crash while toppled or an
 * explosion also fails the level, which then loads the LevelFail scene 1.5 seconds later. LevelWin
 * plays the park sound and loads LevelWin half a second later, after storing the mission timer.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

    public static GameManager gameManager;
    GameObject _Penalty;
    public GameObject explosion;
    public GameObject smoke1;
    public GameObject playAreaUI;
    Transform startPosition;
    GameObject playerCar;
    GameObject carModel01;
    GameObject carModel02;
    GameObject carModel03;
    GameObject carModel04;
    GameObject carModel05;
    string levelname;
    public GameObject HelpPopUp;
    float _damage;
    public AudioClip Explosion;
    public AudioClip BackgroundSound;
    public AudioClip vlcSound;
    public AudioClip _parkcomplete;
    GameObject _vlcs;
    public bool crashedCar;

    void OnEnable()
    {
        // The first enabled instance becomes the shared static reference, and later ones leave it
        // as it is.
        if (gameManager == null)
        {
            gameManager = this;
        }
        // These clips are loaded by resource name, which replaces any clips set in the Inspector.
        BackgroundSound = Resources.Load("BGSOUND") as AudioClip;
        vlcSound = Resources.Load("OBJECT HIT SOUND") as AudioClip;
        _parkcomplete = Resources.Load("PARK SOUND") as AudioClip;
    }

    void OnDisable()
    {
        if (gameManager != null)
        {
            gameManager = null;
        }
    }

    void Awake()
    {
        if (Application.loadedLevelName == "Level01")
        {
            HelpPopUp = GameObject.Find("HelpPopUp");
            print("Enter help");
        }
        else
        {
            HelpPopUp = null;
        }
        playAreaUI = GameObject.Find("PlayAreaControls");
        startPosition = GameObject.Find("StartPosition").transform;
        // The prefab is loaded by the name held in StaticVariables.carSelected and spawned at the
        // start marker's local position. It then takes the marker's world rotation.
        playerCar = Instantiate(Resources.Load(StaticVariables.carSelected), startPosition.localPosition, Quaternion.identity) as GameObject;
        playerCar.transform.rotation = startPosition.rotation;
        explosion = GameObject.Find("Explosion");
        smoke1 = GameObject.Find("Fire (Complex)");
        _Penalty = GameObject.Find("PenaltyTime");
        // These effects are found while still active, because GameObject.Find does not return
        // inactive objects, and are hidden until a crash shows them.
        explosion.gameObject.SetActive(false);
        smoke1.gameObject.SetActive(false);
    }

    void Start()
    {
        _Penalty.gameObject.SetActive(false);
        _damage = 0f;
        StaticVariables.menuComplete = false;
        levelname = Application.loadedLevelName;
        // The number follows the five-character "Level" prefix, so "Level01" gives "01" and
        // currentLevel 1. A scene name without digits there makes int.Parse throw.
        string levelNumber = levelname.Substring(5);
        StaticVariables.currentLevel = int.Parse(levelNumber);
        crashedCar = false;
        StaticVariables.currentLevelName = levelname;
        _vlcs = GameObject.Find("VLC");
        for (int i = 0; i < _vlcs.transform.childCount; i++)
        {
            _vlcs.transform.GetChild(i).gameObject.AddComponent("VLC");
        }
        if (Application.loadedLevelName == "Level01")
        {
            HelpPopUp.SetActive(true);
            iTween.FadeTo(HelpPopUp.gameObject, iTween.Hash("alpha", 0, "delay", 3f, "time", 1));
        }
        PromiseAdsManager.Instance.ShowAd(GameState.GAME_PLAY);
    }

    void Update()
    {
    }

    public void Crash(bool explosionDamage)
    {
        // A non-explosion hit while the car is toppled fails the level at once. The damage count
        // below still rises, but every branch there requires the car not to be toppled.
        if (!explosionDamage && StaticVariables._toppled)
        {
            playAreaUI.gameObject.SetActive(false);
            crashedCar = true;
            smoke1.gameObject.SetActive(true);
            LevelFail();
        }
        if (!explosionDamage)
        {
            _damage++;
            // The first two hits each flash the penalty label to half opacity and fade it out
            // after 0.5 seconds, so two hits add 30 seconds. Hits after the third match no branch.
            if (_damage == 1f && !StaticVariables._toppled)
            {
                StaticVariables._carDamage = 1f;
                _Penalty.gameObject.SetActive(true);
                iTween.FadeTo(_Penalty.gameObject, iTween.Hash("alpha", 0.5, "time", 0.5));
                StartCoroutine(PenaltyShow(0.5f));
                StaticVariables._penaltyTime += 15f;
                DamageDisplay._changeDamage.DamageReport();
            }
            else if (_damage == 2f && !StaticVariables._toppled)
            {
                StaticVariables._carDamage = 2f;
                _Penalty.gameObject.SetActive(true);
                iTween.FadeTo(_Penalty.gameObject, iTween.Hash("alpha", 0.5, "time", 0.5));
                StartCoroutine(PenaltyShow(0.5f));
                StaticVariables._penaltyTime += 15f;
                DamageDisplay._changeDamage.DamageReport();
            }
            else if (_damage == 3f && !StaticVariables._toppled)
            {
                StaticVariables._carDamage = 3f;
                _Penalty.gameObject.SetActive(true);
                StartCoroutine(PenaltyShow(0.5f));
                StaticVariables._penaltyTime += 15f;
                DamageDisplay._changeDamage.DamageReport();
                playAreaUI.gameObject.SetActive(false);
                crashedCar = true;
                smoke1.gameObject.SetActive(true);
                LevelFail();
            }
        }
        if (explosionDamage)
        {
            playAreaUI.gameObject.SetActive(false);
            crashedCar = true;
            explosion.gameObject.SetActive(true);
            LevelFail();
        }
    }

    public void LevelFail()
    {
        // Normal time is restored before the wait, because WaitForSeconds uses scaled time and
        // would never finish while time is stopped.
        Time.timeScale = 1f;
        StartCoroutine(FailedRetry(1.5f));
    }

    public void LevelWin()
    {
        AudioSource.PlayClipAtPoint(_parkcomplete, Vector3.zero, 0.5f);
        // Invoke finds After by its method name, so renaming After silently breaks the win path.
        Invoke("After", 0.5f);
    }

    void After()
    {
        // The timer is kept in a static field, so its value survives the scene load that follows.
        StaticVariables.levelTime = TimerControl.missionTimer;
        Application.LoadLevel("LevelWin");
    }

    void CarSelectionPage()
    {
    }

    IEnumerator FailedRetry(float retry)
    {
        yield return new WaitForSeconds(retry);
        Application.LoadLevel("LevelFail");
    }

    IEnumerator PenaltyShow(float sec)
    {
        yield return new WaitForSeconds(sec);
        iTween.FadeTo(_Penalty.gameObject, iTween.Hash("alpha", 0, "time", 0.5));
    }
}
