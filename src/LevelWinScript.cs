/*
 * Runs the level-complete screen. Awake asks PromiseAdsManager.Instance to show an ad for
 * GameState.LEVEL_COMPLETE and hides the star effects. Start saves progress through LocksCheck,
 * turns StaticVariables.levelTime into a 500, 350 or 200 score, and adds that score to the saved
 * total on a normal win. It then animates either the level page with its buttons, scores and
 * stars, or the game-complete page when StaticVariables.gameComplete is set. Update is empty; all
 * motion comes from iTween calls and short coroutines started in Start.
 */
using UnityEngine;
using System.Collections;

public class LevelWinScript : MonoBehaviour
{
    public GUITexture Btn_Home;
    public GUITexture Btn_Retry;
    public GUITexture Btn_NextLevel;
    public GUITexture Btn_MoreGames;
    public GUITexture Btn_fb;
    public GUITexture Btn_fbMsg;
    public GUITexture Btn_WhatApp;
    public GUITexture Btn_twt; 
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public int score;
    public GUIText levelScore;
    public GUIText totalScore;
    public GUITexture levelWinPanel;
    public GUITexture scorePanel;
    public GUITexture welDone;


    public GameObject ss1_1;
    public GameObject GStart1;
    public GameObject GStart2;
    public GameObject GStart3;
    public GUITexture Btn_GHome;
    public bool enterGameWin;
    public GameObject levelWinPage;
    public GameObject gameWinPage;
    /// <summary>
    /// Static, so every instance shares it. LocksCheck sets it to the level after
    /// StaticVariables.currentLevel.
    /// </summary>
    public static int unlockedLevel;

    public GameObject Star1Effect;
    public GameObject Star2Effect;
    public GameObject Star3Effect;

    public GameObject _starBack1;
    public GameObject _starBack2;
    public GameObject _starBack3;
    void Awake()
    {
        PromiseAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);
        // The effects start hidden, and the Star*Ani coroutines turn on only those for stars the
        // score earns.
        Star1Effect.gameObject.SetActive(false);
        Star2Effect.gameObject.SetActive(false);
        Star3Effect.gameObject.SetActive(false);
    }

    void Start()
    {
        // Runs before the score is worked out and whether or not the game is complete, so progress
        // is saved on either page.
        LocksCheck();
        enterGameWin = false;

        // Example: a levelTime of 60 fails the first test and passes the second, giving 350.
        // Exactly 45 still gives 500, and anything above 120 gives 200.
        if (StaticVariables.levelTime <= 45) 
        {
            StaticVariables.levelScore = 500;
        } 
        else if (StaticVariables.levelTime > 45 && StaticVariables.levelTime <= 120) 
        {
            StaticVariables.levelScore = 350;
        } 
        else 
        {
            StaticVariables.levelScore = 200;
        }

        // Adds to the stored total once per win; the game-complete load that follows adds nothing.
        if (!StaticVariables.gameComplete)
            PlayerPrefs.SetInt(GameEnumCars.totalScore, PlayerPrefs.GetInt(GameEnumCars.totalScore) + StaticVariables.levelScore);

        // Stars and scores are shown only on the normal level page.
        if (!StaticVariables.gameComplete) 
        {
            gameWinPage.gameObject.SetActive(false);
            // Integer division: a 1920-pixel-wide screen gives size 64, and a 1000-pixel one gives
            // 33.
            levelScore.fontSize = Screen.width / 30;
            totalScore.fontSize = Screen.width / 30;
            
            levelScore.text = StaticVariables.levelScore.ToString();
            totalScore.text = PlayerPrefs.GetInt (GameEnumCars.totalScore).ToString();
            
            // Home, Next, Retry and More Games slide into one row at y 0.02, at x 0, 0.2, 0.4 and
            // 0.8, in the 0-to-1 screen space that GUITexture positions use.
            iTween.MoveTo(Btn_Home.gameObject, iTween.Hash("x", 0, "y", 0.02, "delay", 0.3f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(Btn_Retry.gameObject, iTween.Hash("x", 0.4, "y", 0.02, "delay", 0.3f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(Btn_NextLevel.gameObject, iTween.Hash("x", 0.2, "y", 0.02, "delay", 0.3f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(Btn_MoreGames.gameObject, iTween.Hash("x", 0.8, "y", 0.02, "delay", 0.3f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            
            // Facebook Button Move
            iTween.MoveTo(Btn_fb.gameObject, iTween.Hash("x", 0.6, "y", 0.02, "delay", 0.4f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            // fbMsg, WhatApp and twt follow 0.1 s apart on a second row at y 0.225.
            iTween.MoveTo(Btn_fbMsg.gameObject, iTween.Hash("x", 0.275, "y", 0.225, "delay", 0.5f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(Btn_WhatApp.gameObject, iTween.Hash("x", 0.65, "y", 0.225, "delay", 0.6f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(Btn_twt.gameObject, iTween.Hash("x", 0.75, "y", 0.225, "delay", 0.7f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            
            iTween.MoveTo(welDone.gameObject, iTween.Hash("x", 0.395f, "y", 0.805f, "delay", 0.1f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
            
            iTween.ScaleTo(levelWinPanel.gameObject, iTween.Hash("x", 0, "y", 0, "z", 1, "delay", 0, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
            // Only z is tweened for the panel and score texts, so their on-screen position stays
            // as placed.
            iTween.MoveTo(scorePanel.gameObject, iTween.Hash("z", 0, "delay", 0, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
            
            iTween.MoveTo(levelScore.gameObject, iTween.Hash("z", 1, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
            iTween.MoveTo(totalScore.gameObject, iTween.Hash("z", 1, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
            
            iTween.ScaleTo(_starBack1.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1, "delay", .5f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(_starBack2.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1, "delay", .5f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(_starBack3.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1, "delay", .5f, "time", .5f, "easetype", iTween.EaseType.linear));
			
            // The score sets the star count: 200 gives one star, 350 two and 500 three. Each
            // star's tween starts 0.5 s after the previous one, and its effect coroutine waits 0.5
            // s longer than that tween's delay. For example, Star2 tweens at 1 s and its effect
            // appears at 1.5 s.
            if(StaticVariables.levelScore == 200) 
            {
                iTween.ScaleTo(Star1.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                StartCoroutine(Star1Ani(1f));
            } 
            else if(StaticVariables.levelScore == 350) 
            {
                iTween.ScaleTo(Star1.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                iTween.ScaleTo(Star2.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                StartCoroutine(Star1Ani(1f));
                StartCoroutine(Star2Ani(1.5f));
            } 
            else if(StaticVariables.levelScore == 500) 
            {
                iTween.ScaleTo(Star1.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                iTween.ScaleTo(Star2.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 1, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                iTween.ScaleTo(Star3.gameObject, iTween.Hash("x", 1.4, "y", 1.4, "delay", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutElastic));
                StartCoroutine(Star1Ani(1f));
                StartCoroutine(Star2Ani(1.5f));
                StartCoroutine(Star3Ani(2f));
            }
        }
		
        // enterGameWin was cleared at the top of Start, so here only gameComplete decides. In that
        // case the level page is hidden, and no stars or scores are animated.
        if (StaticVariables.gameComplete && !enterGameWin) 
        {
            enterGameWin = true;
            levelWinPage.gameObject.SetActive(false);
            gameWinPage.gameObject.SetActive(true);
			
            iTween.MoveTo(Btn_GHome.gameObject, iTween.Hash("x", 0.135f, "y", 0.65f, "delay", 0, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(GStart1.gameObject, iTween.Hash("z", -3f, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(GStart2.gameObject, iTween.Hash("z", -3f, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
            iTween.MoveTo(GStart3.gameObject, iTween.Hash("z", -3f, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
        }

        // Invoke finds levelCompleteAdd by name, so renaming that method would stop this delayed
        // call from reaching it.
        Invoke("levelCompleteAdd", 1.1f);
    }
	
    void levelCompleteAdd () 
    {
    }
	
    void Update () 
    {
    }
	
    /// <summary>
    /// The saved unlocked count only grows: replaying level 3 with 7 unlocked computes 4 and leaves
    /// 7. Example: finishing level 5 computes 6, saves it if higher, and then raises unlocked cars
    /// to at least 3.
    /// </summary>
    void LocksCheck () 
    {
        unlockedLevel = StaticVariables.currentLevel;
        unlockedLevel++;
        if (unlockedLevel > PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)) 
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, unlockedLevel);
        }
        
        // Cars by unlocked level: below 3 unchanged, 3 to 5 gives 2, 6 to 8 gives 3, 9 to 11 gives
        // 4, 12 and up gives 5; a higher saved count (all cars bought) is never lowered.
        if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 3 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 6)
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(2, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        }
        else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 6 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 9)
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(3, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        }
        else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 9 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 12)
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(4, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        }
        else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 12)
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(5, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        }
    }

    /// <summary>
    /// Waits, then shows Star1's effect. Like the other two coroutines, it stops if this object is
    /// disabled or destroyed before the wait ends.
    /// </summary>
    IEnumerator Star1Ani(float s1)
    {
        yield return new WaitForSeconds(s1);
        Star1Effect.gameObject.SetActive(true);
    }

    IEnumerator Star2Ani(float s2)
    {
        yield return new WaitForSeconds(s2);
        Star2Effect.gameObject.SetActive(true);
    }

    IEnumerator Star3Ani(float s3)
    {
        yield return new WaitForSeconds(s3);
        Star3Effect.gameObject.SetActive(true);
    }
}
