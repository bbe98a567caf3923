/*
 * Runs the level-select screen, showing one of three level groups (beginner, advance or extreme)
 * according to the string in StaticVariables.modeSelected. Start and LevelChange apply the same
 * group rules, and LevelChange also sets both mode arrows. When the mouse is released over an
 * active arrow, Update plays the cloud and plane tweens, moves modeSelected one mode forward or
 * back, clears notChange to block further presses, and starts ModeChange. ModeChange waits 0.2 s,
 * calls LockedLevelCheck.lockRemove.LockOn, rebuilds the view with LevelChange, and then re-opens
 * input 0.2 s later through Changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{
    public GameObject beginner; 
    public GameObject advance; 
    public GameObject extreme; 

    public GUITexture[] levelsCheck;

    public float scaleValue;    
    public GUITexture Btn_NextMode;
    public GUITexture Btn_PrevMode;
    public GameObject cloudEffect;
    /// <summary>
    /// Start or LevelChange sets this true when the saved unlocked count is one of the values
    /// listed for the current mode. Only Start resets it to false, so after one match it stays true
    /// for the rest of the scene.
    /// </summary>
    public bool moved;
    public GUITexture Btn_Back;
    public Vector2 cloudEnd;
    public Vector2 cloudBegin;
    public GameObject planeFlight;
    /// <summary>
    /// Input gate for the mode arrows: true lets a press through. Update clears it on a press and
    /// Changed restores it about 0.4 s later (the 0.2 s wait in ModeChange plus the 0.2 s Invoke),
    /// well before the 3 s flight tweens end.
    /// </summary>
    public bool notChange;


    public AudioClip _clickSound;
	
    private void Start () 
    {
        notChange = true;
        // Both vectors are overwritten on every Start, so values set in the Inspector do not carry
        // into play.
        cloudBegin = new Vector2(-1f,0.0f);
        cloudEnd = new Vector2(1f,0.0f); 

        print("Levels unlocked: " + PlayerPrefs.GetInt (GameEnumCars.UnlockedLevels));
        StaticVariables.levelChosen = false;
        moved = false;
				
        // Modes are matched as exact strings. A value other than "Beginner", "Advance" or
        // "Extreme" leaves every group and button as it was placed in the scene.
        if (StaticVariables.modeSelected == "Beginner") 
        {
            Btn_Back.gameObject.SetActive(true);
            Btn_PrevMode.gameObject.SetActive(false);
            beginner.gameObject.SetActive(true);

            // The first test uses <= 1, so an unsaved count (read as 0) also matches, and the rest
            // are exact matches. As a result, moved ends true only when the count is 5 or less
            // here, 6 to 10 for Advance, or 11 to 15 for Extreme.
            if (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 1 && !moved) 
            {
                moved = true;
            }

            if(PlayerPrefs.GetInt (GameEnumCars.UnlockedLevels) == 2 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt (GameEnumCars.UnlockedLevels) == 3 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt (GameEnumCars.UnlockedLevels) == 4 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt (GameEnumCars.UnlockedLevels) == 5 && !moved) 
            {
                moved = true;
            }

            // The other groups are turned off after this one is turned on, leaving exactly one
            // group active.
            advance.gameObject.SetActive(false);
            extreme.gameObject.SetActive(false);
        }
				
        else if (StaticVariables.modeSelected == "Advance") 
        {
            // Btn_Back is shown only in Beginner. For Advance, Start leaves both mode arrows as
            // placed in the scene, and LevelChange sets them after a switch.
            Btn_Back.gameObject.SetActive(false);
            beginner.gameObject.SetActive(false); 
            advance.gameObject.SetActive(true);
			
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 6 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 7 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 8 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 9 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 10 && !moved) 
            {
                moved = true;
            }
						
            extreme.gameObject.SetActive(false);
        }
				
        else if (StaticVariables.modeSelected == "Extreme") 
        {
            Btn_Back.gameObject.SetActive(false);
            Btn_NextMode.gameObject.SetActive(false);
            beginner.gameObject.SetActive(false);
            advance.gameObject.SetActive(false); 
            extreme.gameObject.SetActive(true);

            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 11 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 12 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 13 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 14 && !moved) 
            {
                moved = true;
            }
						
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 15 && !moved) 
            {
                moved = true;
            }
        }
    }
	
    private void Update () 
    {
        // GetMouseButtonUp fires only on the frame the left button is released.
        // Input.mousePosition and GetScreenRect are both in pixels, and the activeInHierarchy
        // check stops a hidden arrow from taking the press.
        if(Input.GetMouseButtonUp(0))
        {
            if (Btn_NextMode.GetScreenRect().Contains(Input.mousePosition) && Btn_NextMode.gameObject.activeInHierarchy && notChange) 
            {
                // The plane is reset to its left-hand start facing forward and the clouds to x
                // -14, then both fly right for 3 s. The group swap happens 0.2 s in, during the
                // flight.
                planeFlight.transform.rotation = Quaternion.Euler(0, 0, 0);            
                planeFlight.transform.position = new Vector3(-5.945264f, 4.597888f, -6f);
                cloudEffect.transform.position = new Vector3(-14f, 0f, 0f);
                iTween.MoveTo(cloudEffect.gameObject, iTween.Hash("x", 16, "delay", 0, "time", 3, "easetype", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(planeFlight.gameObject, iTween.Hash("x", 5.307596f, "y", -2.7f, "delay", 0, "time", 3, "easetype", iTween.EaseType.easeInOutSine));
                if (StaticVariables.modeSelected == "Beginner") 
                {
                    // Cleared before the coroutine starts, so further releases are ignored until
                    // Changed runs.
                    notChange = false;
                    StaticVariables.modeSelected = "Advance";
                    StartCoroutine(ModeChange(0.2f));
                }
                else if (StaticVariables.modeSelected == "Advance") 
                {
                    notChange = false;
                    StaticVariables.modeSelected = "Extreme";
                    StartCoroutine(ModeChange(0.2f));
                }
            }

            // This is a separate if rather than an else. Because the Next block has already
            // cleared notChange, a release over both rects in one frame changes the mode only
            // once.
            if (Btn_PrevMode.GetScreenRect().Contains(Input.mousePosition) && Btn_PrevMode.gameObject.activeInHierarchy && notChange) 
            {
                // Mirror of the Next move: the plane is turned 180 degrees about y and starts at
                // the right, and the clouds travel from x 16 to x -14.
                planeFlight.transform.rotation = Quaternion.Euler(0, 180, 0);
                planeFlight.transform.position = new Vector3(5.957092f,4.597888f,-6f);
                cloudEffect.transform.position = new Vector3(16f, 0f, 0f);
                iTween.MoveTo(cloudEffect.gameObject, iTween.Hash("x", -14, "delay", 0, "time", 3, "easetype", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(planeFlight.gameObject, iTween.Hash("x", -5.54f, "y", -2.76f, "delay", 0, "time", 3, "easetype", iTween.EaseType.easeInOutSine));
                if (StaticVariables.modeSelected == "Advance") 
                {
                    notChange = false;
                    StaticVariables.modeSelected = "Beginner";
                    StartCoroutine(ModeChange(0.2f));
                }

                else if (StaticVariables.modeSelected == "Extreme") 
                {
                    notChange = false;
                    StaticVariables.modeSelected = "Advance";
                    StartCoroutine(ModeChange(0.2f));
                }
            }
        }
    }
	
    /// <summary>
    /// Applies the same group rules as Start, also sets both arrows, and does not reset moved.
    /// Example: with Advance selected, both Next and Prev are shown and only the advance group is
    /// active.
    /// </summary>
    private void LevelChange () 
    {
        if (StaticVariables.modeSelected == "Extreme") 
        {
            Btn_NextMode.gameObject.SetActive(false);
        }
        else 
        {
            Btn_NextMode.gameObject.SetActive(true);
        }

        if (StaticVariables.modeSelected == "Beginner") 
        {
            Btn_PrevMode.gameObject.SetActive(false);
        }
        else 
        {
            Btn_PrevMode.gameObject.SetActive(true);
        }

		if (StaticVariables.modeSelected == "Beginner") 
        {
            Btn_Back.gameObject.SetActive(true);
			beginner.gameObject.SetActive(true);
			
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 1 && !moved) 
            {
                moved = true;
			}

			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 2 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 3 && !moved) 
            {
				moved = true;
			}
			
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 4 && !moved) 
            {
				moved = true;
			}
			
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 5 && !moved) 
            {
				moved = true;
			}

			advance.gameObject.SetActive(false);
			extreme.gameObject.SetActive(false);
		}
				
		else if (StaticVariables.modeSelected == "Advance") 
        {
            Btn_Back.gameObject.SetActive(false);
			beginner.gameObject.SetActive(false); 
			advance.gameObject.SetActive(true);
			
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 6 && !moved) 
            {
                moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 7 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 8 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 9 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 10 && !moved) 
            {
				moved = true;
			}
						
			extreme.gameObject.SetActive(false);
		}
				
		else if (StaticVariables.modeSelected == "Extreme") 
        {
            Btn_Back.gameObject.SetActive(false);
			beginner.gameObject.SetActive(false);
			advance.gameObject.SetActive(false); 
			extreme.gameObject.SetActive(true);
			
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 11 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 12 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 13 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 14 && !moved) 
            {
				moved = true;
			}
						
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) == 15 && !moved) 
            {
				moved = true;
			}
		}
	}
	
    /// <summary>
    /// LockedLevelCheck.lockRemove is read as a static member, so that object must exist when this
    /// runs. Otherwise the call throws and LevelChange is never reached.
    /// </summary>
    private IEnumerator ModeChange (float Sec) 
    {
		yield return new WaitForSeconds (Sec);
        LockedLevelCheck.lockRemove.LockOn();
		LevelChange ();
        // Invoke looks Changed up by name, so renaming that method would leave notChange false and
        // the arrows locked.
        Invoke("Changed", 0.2f);
	}

    void Changed()
    {
        notChange = true;
    }
}
