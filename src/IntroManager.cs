/*
 * Drives the main menu scene. Start caches where the title, buttons and mode objects sit, hides
 * the settings and store pages, and skips straight to the finished pose if the intro was already
 * watched. A click during the intro skips it the same way and sets StaticVariables.menuComplete.
 * On the next frame Update shows the choices and slides the title, buttons and mode objects into
 * place once. Later clicks are raycast against the scene, and hitting a mode object records the
 * mode and loads the LoadingGame scene after half a second. SettingsPage and StorePage move the
 * menu elements up and out of view before opening their page.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour {

    public GameObject carFinish;
    public GameObject carStart;
    /// <summary>
    /// Set once menuComplete is seen, so the choices are revealed and the drop coroutines start
    /// only once.
    /// </summary>
    bool fall;
    public GameObject Choices;
    public GameObject skipCam;
    public GameObject carFinishPosi;
    public Rigidbody finishCar;
    public GameObject FollowCamera;
    public GameObject CinematicCamera;
    public GUITexture Btn_Settings;
    public GameObject beginner;
    public GameObject advanced;
    public GameObject extreme;
    public GUITexture title;
    public GUITexture Btn_Store;
    public GUITexture Btn_MoreGames;
    /// <summary>
    /// Guards the slide-in tweens so they start on a single frame rather than restarting every
    /// frame.
    /// </summary>
    bool done;
    public GameObject settingsPage;
    public GameObject storePage;
    public static IntroManager introManagerScript;
    public GameObject _dustBeg;
    public GameObject _dustAdv;
    public GameObject _dustExt;
    public GameObject _impactCone1;
    public GameObject _impactCone2;

    /// <summary>
    /// Positions recorded in Start, whose x values are reused when SettingsPage and StorePage move
    /// the elements away.
    /// </summary>
    Vector3 Btn_Settings_Posi;
    Vector3 beginner_posi;
    Vector3 advanced_posi;
    Vector3 extreme_posi;
    Vector3 title_posi;
    Vector3 Btn_Store_Posi;
    Vector3 Btn_MoreGames_Posi;
	public AudioClip _fallSound;
    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        done = false;
        fall = false;
        // Assigned in Start rather than Awake, so other scripts reading it during their own Awake
        // may still see it unset.
        introManagerScript = this;
		StaticVariables.menuComplete = false;

        Btn_Settings_Posi = Btn_Settings.transform.position;
        beginner_posi = beginner.transform.position;
        advanced_posi = advanced.transform.position;
        extreme_posi = extreme.transform.position;
        title_posi = title.transform.position;
        Btn_Store_Posi = Btn_Store.transform.position;
        Btn_MoreGames_Posi = Btn_MoreGames.transform.position;

        settingsPage.gameObject.SetActive(false);
        storePage.SetActive(false);

        // With the intro already seen, the finished pose is applied at once, matching the skip
        // path in Update.
        if (StaticVariables.introWatched == true)
        {
            StaticVariables.introWatched = true;
            carFinish.SetActive(true);
            carStart.SetActive(false);
            carFinish.transform.position = carFinishPosi.transform.localPosition;
            carFinish.transform.rotation = carFinishPosi.transform.localRotation;
            skipCam.SetActive(true);
            // Destroying both intro cameras leaves skipCam as the view. This cannot be undone
            // within the scene.
            Destroy(FollowCamera);
            Destroy(CinematicCamera);
            

        }
        PromiseAdsManager.Instance.ShowAd(GameState.MENU);
    }
	
	// Update is called once per frame
	void Update () {

        // Runs on the frame after menuComplete becomes true, whether that was set by the skip
        // click below or elsewhere.
        if (StaticVariables.menuComplete == true && !fall)
        {
            StaticVariables.introWatched = true;
            Choices.gameObject.SetActive(true);
            fall = true;
            StartCoroutine(BeginnerDrop(0.8f));
            StartCoroutine(AdvanceDrop(1.2f));
            StartCoroutine(ExtremeDrop(1.6f));
            print("No More isKinematic");
        }
        if (fall && !done)
        {
            done = true;
            // The GUITexture elements move in viewport fractions (0 to 1), while beginner,
            // advanced and extreme move to world coordinates, which is why those three also get a
            // z value.
            iTween.MoveTo(Btn_Settings.gameObject, iTween.Hash("x", 0.30f, "y", 0.03, "delay", 0, "time", 1.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(beginner.gameObject, iTween.Hash("x", -20.28255, "y", 33, "z", 135.5583, "delay", 0, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(advanced.gameObject, iTween.Hash("x", -20.28255, "y", 31.4, "z", 135.5583, "delay", 0, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(extreme.gameObject, iTween.Hash("x", -20.28255, "y", 29.8191, "z", 135.5583, "delay", 0, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(title.gameObject, iTween.Hash("x", 0.09, "y", 0.43, "delay", 0, "time", 2.0f, "easetype", iTween.EaseType.linear));
            // Store and More Games start 0.2 and 0.4 seconds after the others, so the bottom row
            // arrives in a staggered order.
            iTween.MoveTo(Btn_Store.gameObject, iTween.Hash("x", 0.54, "y", 0.03, "delay", 0.2f, "time", 1.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Btn_MoreGames.gameObject, iTween.Hash("x", 0.78, "y", 0.03, "delay", 0.4f, "time", 1.5f, "easetype", iTween.EaseType.linear));

        }
        // One mouse release can both skip the intro and, through the raycast below, select a mode.
        if (Input.GetMouseButtonUp(0))
        {
            if (StaticVariables.menuComplete == false)
            {
                StaticVariables.introWatched = true;
                carFinish.SetActive(true);
                carStart.SetActive(false);
                carFinish.transform.position = carFinishPosi.transform.localPosition;
                carFinish.transform.rotation = carFinishPosi.transform.localRotation;
                skipCam.SetActive(true);
                Destroy(FollowCamera);
                Destroy(CinematicCamera);
                StaticVariables.menuComplete = true;
            }


            // The ray goes from Camera.main through the cursor, so it depends on whichever camera
            // is tagged main after the intro cameras are gone.
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // Mode selection is ignored while either the settings or the store page is open.
                if (!settingsPage.gameObject.activeInHierarchy && !storePage.gameObject.activeInHierarchy)
                {
                    if (hit.transform.name == "Beginner" && hit.transform.gameObject.activeInHierarchy)
                    {
                        print("Benginner");
                        StaticVariables.modeSelected = "Beginner";
                        LoadingGame.levelNameLoad = "LevelSelection";
                        StartCoroutine(SelectMode(0.5f));
                    }
                    else if (hit.transform.name == "Advanced" && hit.transform.gameObject.activeInHierarchy)
                    {
                        print("advanced");
                        // The stored value is "Advance", which differs from the object name
                        // "Advanced"; readers of modeSelected must match this exact string.
                        StaticVariables.modeSelected = "Advance";
                        LoadingGame.levelNameLoad = "LevelSelection";
                        StartCoroutine(SelectMode(0.5f));
                    }
                    else if (hit.transform.name == "Extreme" && hit.transform.gameObject.activeInHierarchy)
                    {
                        print("Expert");
                        StaticVariables.modeSelected = "Extreme";
                        LoadingGame.levelNameLoad = "LevelSelection";
                        StartCoroutine(SelectMode(0.5f));
                    }
                }
            }
        }
	}

    public void CarFinish()
    {
        carFinish.gameObject.SetActive(true);
    }

    /// <summary>
    /// Loads LoadingGame, not the level selection scene directly. levelNameLoad, set just before,
    /// carries where to go next.
    /// </summary>
    IEnumerator SelectMode(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("LoadingGame");
    }

    public void SettingsPage()
    {
        // Only y changes for the GUITexture elements. A y of 1 is the top edge of the viewport,
        // and 0.8, 0.65 and 0.5 are fractions of screen height.
        iTween.MoveTo(title.gameObject, iTween.Hash("x", title_posi.x, "y", 1, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Btn_Settings.gameObject, iTween.Hash("x", Btn_Settings_Posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        // The mode objects get the same y of 0.8, but they live in world space, so 0.8 here is a
        // world height rather than a screen fraction.
        iTween.MoveTo(beginner.gameObject, iTween.Hash("x", beginner_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(advanced.gameObject, iTween.Hash("x", advanced_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(extreme.gameObject, iTween.Hash("x", extreme_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));

        iTween.MoveTo(Btn_Store.gameObject, iTween.Hash("x", Btn_Store_Posi.x, "y", 0.65f, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Btn_MoreGames.gameObject, iTween.Hash("x", Btn_MoreGames_Posi.x, "y", 0.5f, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        
        // The page is shown at once, while the menu elements are still moving away.
        settingsPage.gameObject.SetActive(true);
    }

    public void StorePage()
    {
        iTween.MoveTo(title.gameObject, iTween.Hash("x", title_posi.x, "y", 1, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Btn_Settings.gameObject, iTween.Hash("x", Btn_Settings_Posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(beginner.gameObject, iTween.Hash("x", beginner_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(advanced.gameObject, iTween.Hash("x", advanced_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(extreme.gameObject, iTween.Hash("x", extreme_posi.x, "y", 0.8, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));

        iTween.MoveTo(Btn_Store.gameObject, iTween.Hash("x", Btn_Store_Posi.x, "y", 0.65f, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Btn_MoreGames.gameObject, iTween.Hash("x", Btn_MoreGames_Posi.x, "y", 0.5f, "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        
        // StorePage matches SettingsPage in every tween and differs only in the page it shows.
        storePage.SetActive(true);
    }

    IEnumerator BeginnerDrop(float bsec)
    {
        // The wait is the only step, so the 0.8, 1.2 and 1.6 second delays started in Update
        // produce no further effect.
        yield return new WaitForSeconds(bsec);
    }


    IEnumerator AdvanceDrop(float asec)
    {
        yield return new WaitForSeconds(asec);
    }


    IEnumerator ExtremeDrop(float esec)
    {
        yield return new WaitForSeconds(esec);
    }

    void GravityBeginner()
    {
		// The clip plays at the world origin, so its volume depends on how far the listener is
		// from that point.
		AudioSource.PlayClipAtPoint(_fallSound, Vector3.zero);
        _dustBeg.SetActive(true);
    }

    void GravityAdvance()
    {
		AudioSource.PlayClipAtPoint(_fallSound, Vector3.zero);
        // An impulse of 3 along negative z knocks the cone away, and it needs a Rigidbody on
        // _impactCone2.
        _impactCone2.rigidbody.AddForce(Vector3.forward * -3f, ForceMode.Impulse);
        _dustAdv.SetActive(true);
    }
    
    void GravityExtreme()
    {
		AudioSource.PlayClipAtPoint(_fallSound, Vector3.zero);
        _impactCone1.rigidbody.AddForce(Vector3.forward * -3f, ForceMode.Impulse);
        _dustExt.SetActive(true);
    }
}
