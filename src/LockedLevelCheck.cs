/*
 * Shows lock overlays on level-select buttons, based on the selected mode and the UnlockedLevels
 * count saved in PlayerPrefs. Start sizes each overlay to the screen, stores this instance in the
 * static lockRemove, and then runs the same lock logic that LockOn repeats. Calling LockOn through
 * lockRemove therefore redraws the overlays later. Lock indices 0–3 belong to Beginner, 4–8 to
 * Advance and 9–13 to Extreme, so the array needs at least 14 entries.
 */
using UnityEngine;

public class LockedLevelCheck : MonoBehaviour 
{
	public GUITexture [] Lock;

	float GUITextureHeight;
	float GUITextureWidth;
	
	//BLGUI Panel Size.
	float GUIPageWidth = 1280f;
	float GUIPageHeight = 800f;

	void Start ()
	{
		// Assigned before the lock logic, so lockRemove is usable as soon as Start has run.
		lockRemove = this;

		for(int i=0; i<Lock.Length; i++)
		{
			GuiTextureSizer(Lock[i]);
		}
		     
		// Hide every overlay first, so only the locks chosen below stay visible.
		for (int v = 0; v < Lock.Length; v++) 
		{
				Lock [v].gameObject.SetActive (false);		     
		}

		if(StaticVariables.modeSelected == "Beginner")
		{
			// Each branch shows locks from the first still-locked level to the end of the mode.
			// For example, UnlockedLevels 2 shows Lock[1..3] and leaves level 0 open. A missing
			// key reads as 0 and shows all four; values above 4 show none.
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 1)
			{
				for(int i=0; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 2)
			{
				for(int i=1; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 3)
			{
				for(int i=2; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 4)
			{
				for(int i=3; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}
		else if(StaticVariables.modeSelected == "Advance")
		{
			// Advance compares against 5–9. A value of 7 shows Lock[6..8], and 5 or below locks
			// all five Advance levels.
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 5)
			{
				for(int i=4; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 6)
			{
				for(int i=5; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 7)
			{
				for(int i=6; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 8)
			{
				for(int i=7; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 9)
			{
				for(int i=8; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}
		else if(StaticVariables.modeSelected == "Extreme")
		{
			// Extreme maps 10–14 onto indices 9–13. A value of 14 leaves only Lock[13], and 15 or
			// more shows no lock.
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 10)
			{
				for(int i=9; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 11)
			{
				for(int i=10; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 12)
			{
				for(int i=11; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 13)
			{
				for(int i=12; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 14)
			{
				for(int i=13; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}
	}

	void Update () 
	{
	
	}
	
	void GuiTextureSizer(GUITexture GUITextureName)
	{				
		// Scales each overlay by its texture size relative to the 1280×800 page. For example, a
		// 128-pixel-wide texture on a 1920-pixel-wide screen gets 0.1 × 1920 = 192 pixels,
		// anchored at the inset origin.
		GUITextureName.pixelInset = new Rect (0, 0, Screen.width*(GUITextureName.texture.width/GUIPageWidth), Screen.height*(GUITextureName.texture.height/GUIPageHeight));
	}

	/// <summary>
	/// Set in Start; it stays null until a LockedLevelCheck has started.
	/// </summary>
	public static LockedLevelCheck lockRemove;

	/// <summary>
	/// Reapplies the Start lock logic without resizing the overlays; call it after the mode or
	/// UnlockedLevels changes.
	/// </summary>
	public void LockOn()
	{
		print (StaticVariables.modeSelected);
		print ("LockOn ()");

		for (int v = 0; v < Lock.Length; v++) 
		{
			Lock [v].gameObject.SetActive (false);		     
		}
		
		// Same thresholds as Start. A mode string other than the three listed leaves every lock
		// hidden.
		if(StaticVariables.modeSelected == "Beginner")
		{
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 1)
			{
				for(int i=0; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 2)
			{
				for(int i=1; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 3)
			{
				for(int i=2; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 4)
			{
				for(int i=3; i<=3; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}
		else if(StaticVariables.modeSelected == "Advance")
		{
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 5)
			{
				for(int i=4; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 6)
			{
				for(int i=5; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 7)
			{
				for(int i=6; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 8)
			{
				for(int i=7; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 9)
			{
				for(int i=8; i<=8; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}
		else if(StaticVariables.modeSelected == "Extreme")
		{
			if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 10)
			{
				for(int i=9; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 11)
			{
				for(int i=10; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 12)
			{
				for(int i=11; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 13)
			{
				for(int i=12; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) <= 14)
			{
				for(int i=13; i<=13; i++){
					Lock[i].gameObject.SetActive(true);
				}
			}
		}

	}

}
