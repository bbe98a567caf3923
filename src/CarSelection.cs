/*
 * Runs the car-selection screen. It holds five car models in slots indexed by the shared
 * `StaticVariables.carNumber` (0–4). Alongside each car it keeps an info panel and a side panel
 * that share the same index. CarNext and CarPrev slide the outgoing car away and the incoming one
 * in with iTween, then update the lock icon and the Prev/Next buttons. Tapping a car saves the
 * chosen car and level and loads the "LoadingGame" scene. Which cars can be picked depends on the
 * saved UnlockedCars count, which Start first raises from the saved level progress.
 */
using UnityEngine;
using System.Collections;

public class CarSelection : MonoBehaviour {

	public static CarSelection CarChoice;
	public GUITexture Btn_Next;
	public GUITexture Btn_Prev;
	public GUITexture Btn_MoreGames;
	public GUITexture Btn_Back;
	
	/// <summary>
	/// carInfoArray and carPanel must have at least as many entries as there are cars, because they
	/// are read with the same index.
	/// </summary>
	public GameObject[] CarModels;
	public GameObject[] carInfoArray;
	public GameObject[] carPanel;

	private Vector3 next_posi;
	private Vector3 prev_posi;
	private Vector3 moreGames_posi;
	private Vector3 back_posi;
	
	/// <summary>
	/// Counts down, in seconds, how long taps are ignored after tappedNextCar is set.
	/// </summary>
	private float TapTimer = 1;
	
	public GUITexture carLock;
	/// <summary>
	/// Holds four messages: index k describes unlocking car k+1, covering the cars after the first.
	/// </summary>
	public GUITexture[] _unlockInfos;
	
	void Awake()
	{
		// The tag search only sets how many slots there are; the loop then refills each slot by
		// name, so slot i always holds "Car0(i+1)" (i=0 → "Car01") whatever order the search
		// returned.
		CarModels = GameObject.FindGameObjectsWithTag("CarModels");
		
		for(int i=0;i<CarModels.Length;i++)
		{
			CarModels[i]=GameObject.Find("Car0" + (i + 1));
			
		}
	}
	
	void Start () 
	{
        // The unlock count is updated before anything reads it on this screen.
        CarLockCheck();
        print("Car Unlocked:" + PlayerPrefs.GetInt(GameEnumCars.UnlockedCars));
        print("Levels Unlocked:" + PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels));

		StaticVariables.carChosen = false;
		StaticVariables.tappedNextCar = false;
		StaticVariables.carNumber = 0;
		// CameraPath's Start reads this static to run the intro animation.
		CarChoice = this;
		next_posi = Btn_Next.transform.position;
		prev_posi = Btn_Prev.transform.position;
		back_posi = Btn_Back.transform.position;
		moreGames_posi = Btn_MoreGames.transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
		// A car is chosen on mouse release, or a touch that Unity reports as a mouse, by casting a
		// ray from the main camera.
		if(Input.GetMouseButtonUp(0))
		{	
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray, out hit))
			{
				print(hit.transform.name);
				if(hit.transform.tag == "CarModels" && !StaticVariables.tappedNextCar)
				{
					// Car01 needs no unlock check. CarN needs UnlockedCars ≥ N, so with a stored
					// value of 3 only Car01–Car03 respond and taps on the others do nothing.
					if(hit.transform.name == "Car01")
					{
						StaticVariables.carSelected = "1_Car";
						StaticVariables.carChosen = true;
						// The level picked earlier is handed to the loading scene, which loads it
						// after LoadingGame starts.
						LoadingGame.levelNameLoad = StaticVariables.levelSelected;
						Application.LoadLevel("LoadingGame");	
					}
					else if(hit.transform.name == "Car02" && PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) >= 2)
					{
						StaticVariables.carSelected = "2_Car";
						StaticVariables.carChosen = true;
						LoadingGame.levelNameLoad = StaticVariables.levelSelected;
						Application.LoadLevel("LoadingGame");	
					}
					else if(hit.transform.name == "Car03" && PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) >= 3)
					{
						StaticVariables.carSelected = "3_Car";
						StaticVariables.carChosen = true;
						LoadingGame.levelNameLoad = StaticVariables.levelSelected;
						Application.LoadLevel("LoadingGame");	
					}
					else if(hit.transform.name == "Car04" && PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) >= 4)
					{
						StaticVariables.carSelected = "4_Car";
						StaticVariables.carChosen = true;
						LoadingGame.levelNameLoad = StaticVariables.levelSelected;
						Application.LoadLevel("LoadingGame");	
					}
					else if(hit.transform.name == "Car05" && PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) >= 5)
					{
						StaticVariables.carSelected = "5_Car";
						StaticVariables.carChosen = true;
						LoadingGame.levelNameLoad = StaticVariables.levelSelected;
						Application.LoadLevel("LoadingGame");	
					}
					else
					{
					}
				}
					
			}
		}
		// After a car change, selection stays blocked until the timer falls below zero; then the
		// flag clears and the timer resets to 1 second.
		if(StaticVariables.tappedNextCar)
		{
			TapTimer -= Time.deltaTime;
			if(TapTimer < 0)
			{
				StaticVariables.tappedNextCar = false;
				TapTimer = 1;
			}
		}
		
		// Reassigned every frame so the drag-to-rotate script always spins whichever car is
		// currently shown.
		CarDisplayRotation._parentToRotateByUser = CarModels[StaticVariables.carNumber];
	}
 
	/// <summary>
	/// Plays the screen's entry animation. The four buttons ease to their local positions over 0.5
	/// s. The current car follows the "CarInPath" path for 1 s, tilted to −6° and levelled back to
	/// 0° after 0.8 s. Its info and side panels slide in after a 0.1 s delay.
	/// </summary>
	public void CarSelectionMenuIN()
	{
		iTween.MoveTo(Btn_Next.gameObject,iTween.Hash("x",0.75f,"y",0.5f,"time",0.5,"islocal",true,"delay",0,"easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_Prev.gameObject,iTween.Hash("x",0.17f,"y",0.5f,"time",0.5,"islocal",true,"delay",0,"easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_MoreGames.gameObject,iTween.Hash("x",0.80f,"y",0.88f,"time",0.5,"islocal",true,"delay",0,"easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(Btn_Back.gameObject,iTween.Hash("x",0.01f,"y",0.88f,"time",0.5,"islocal",true,"delay",0,"easetype", iTween.EaseType.easeInOutSine));
		
		iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,iTween.Hash("x",-6,"delay",0));
		iTween.MoveTo(CarModels[StaticVariables.carNumber].gameObject,iTween.Hash("Path",iTweenPath.GetPath("CarInPath"),"time",1,"easetype",iTween.EaseType.easeInOutCirc));
		iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,iTween.Hash("x",0,"delay",0.8));
		
		iTween.MoveTo(carInfoArray[StaticVariables.carNumber].gameObject,
		              iTween.Hash("x",0.33,"y",0.05,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));
		
		iTween.MoveTo(carPanel[StaticVariables.carNumber].gameObject,
		              iTween.Hash("x",20.43751,"y",24.01557,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));

		// Prev and the lock icon start hidden, matching the first car, which is always unlocked.
		Btn_Prev.gameObject.SetActive(false);
		carLock.gameObject.SetActive(false);
		
	}
	
	public void CarNext()
	{
		
		// Advancing stops at index 4. At the last car the animations are skipped and only the
		// button and lock state below are refreshed.
		if(StaticVariables.carNumber < 4)
		{
			StaticVariables.carNumber++;
			
			carLock.gameObject.SetActive(false);

			// The previous car (index carNumber−1) leaves along "CarOutPath", while the new one
			// enters along "CarInPath" and levels out after 0.8 s.
			iTween.MoveTo(CarModels[StaticVariables.carNumber - 1].gameObject,
				iTween.Hash("Path",iTweenPath.GetPath("CarOutPath"),"time",1f,"easetype",iTween.EaseType.easeInOutCirc));
			iTween.RotateTo(CarModels[StaticVariables.carNumber - 1].gameObject,
				iTween.Hash("x",6,"y",180,"z",0,"delay",0));
			
			iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",0,"delay",0.8));
			
			
			iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",-6,"y",180,"z",0,"delay",0.5));
			iTween.MoveTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("Path",iTweenPath.GetPath("CarInPath"),"time",1,"easetype",iTween.EaseType.easeInOutCirc));
			
			
			iTween.MoveTo(carInfoArray[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",0.33,"y",0.05,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));
			// The outgoing info panel drops to y −0.5 in 0.5 s and the incoming one rises to y
			// 0.05, so the two panels swap.
			iTween.MoveTo(carInfoArray[StaticVariables.carNumber - 1].gameObject,
							iTween.Hash("x",0.33,"y",-0.5,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeOutSine));
			
			
			iTween.MoveTo(carPanel[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",20.43751,"y",24.01557,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));
			iTween.MoveTo(carPanel[StaticVariables.carNumber - 1].gameObject,
							iTween.Hash("y",52.02583,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeOutSine));
		}
		if(StaticVariables.carNumber > 0)
		{
			// A car at index n is unlocked when n ≤ UnlockedCars−1. With 2 cars unlocked, index 1
			// passes and index 2 shows the lock after 1 s. Index 0 never reaches this check.
			if(StaticVariables.carNumber <= PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) - 1) 
            {
                carLock.gameObject.SetActive(false);
            }
			else
            {
				StartCoroutine(LockDisplay(1));
            }
		}
		// Next is hidden at the last index and Prev at the first, so the buttons cannot move the
		// index past 0–4.
		if(StaticVariables.carNumber >= 4)
		{
			Btn_Next.gameObject.SetActive(false);
		}
		else
		{
			Btn_Next.gameObject.SetActive(true);
		}
		if(StaticVariables.carNumber <= 0)
		{
			Btn_Prev.gameObject.SetActive(false);
		}
		else
		{
			Btn_Prev.gameObject.SetActive(true);
		}
		
	}
	
	
	public void CarPrev()
	{
		// This mirrors CarNext in the other direction. Here the outgoing car is at carNumber+1
		// after the decrement.
		if(StaticVariables.carNumber > 0)
		{
			Debug.Log(StaticVariables.carNumber);
			StaticVariables.carNumber--;
			
			carLock.gameObject.SetActive(false);
			iTween.MoveTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("Path",iTweenPath.GetPath("CarInPath"),"time",1,"easetype",iTween.EaseType.easeInOutCirc));
			iTween.RotateTo(CarModels[StaticVariables.carNumber + 1].gameObject,
							iTween.Hash("x",6,"y",180,"z",0,"delay",0.1));
			
			iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",-6,"y",180,"z",0,"delay",0.5));
			iTween.RotateTo(CarModels[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",0,"delay",0.8));
			
			// The outgoing car leaves on "CarOutPath" while the newly selected car comes back
			// along "CarInPath".
			iTween.MoveTo(CarModels[StaticVariables.carNumber + 1].gameObject,iTween.Hash("Path",iTweenPath.GetPath("CarOutPath"),"time",1f,"easetype",iTween.EaseType.easeInOutCirc));
			
			
			iTween.MoveTo(carInfoArray[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",0.33,"y",0.05,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));
			iTween.MoveTo(carInfoArray[StaticVariables.carNumber + 1].gameObject,
							iTween.Hash("x",0.33,"y",-0.5,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeOutSine));
			
			
			iTween.MoveTo(carPanel[StaticVariables.carNumber].gameObject,
							iTween.Hash("x",20.43751,"y",24.01557,"delay",0.1,"time",1,"easetype",iTween.EaseType.easeOutSine));
			iTween.MoveTo(carPanel[StaticVariables.carNumber + 1].gameObject,
							iTween.Hash("y",52.02583,"delay",0,"time",0.5,"easetype",iTween.EaseType.easeOutSine));
		}
		// This is the same lock rule as CarNext; index 0 skips it and keeps the lock hidden.
		if(StaticVariables.carNumber > 0)
		{
			if(StaticVariables.carNumber <= PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) - 1) 
            {
                carLock.gameObject.SetActive(false);
            }
			else
            {
				StartCoroutine(LockDisplay(1));
            }
		}
		
		if(StaticVariables.carNumber <= 0)
		{
			Btn_Prev.gameObject.SetActive(false);
		}
		else
		{
			Btn_Prev.gameObject.SetActive(true);
		}
		
		if(StaticVariables.carNumber >= 4)
		{
			Btn_Next.gameObject.SetActive(false);
		}
		else
		{
			Btn_Next.gameObject.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// The index is checked again after the delay because the player may have changed cars in the
	/// meantime. The lock only appears if the car shown then is still locked.
	/// </summary>
	IEnumerator LockDisplay(float sec)
	{
		yield return new WaitForSeconds(sec);
		// For example, with 3 cars unlocked and carNumber 3, the check fails (3 > 2), so the
		// unlock message is shown with the lock icon.
		if(StaticVariables.carNumber <= PlayerPrefs.GetInt(GameEnumCars.UnlockedCars) - 1) 
		{
			carLock.gameObject.SetActive(false);
		}
		else
		{
			UnlockInfo(StaticVariables.carNumber);
			carLock.gameObject.SetActive(true);
		}
	}
	
	void UnlockInfo(int carNumber)
	{
		// Exactly one message is enabled, the one at carNumber−1; carNumber 2 enables
		// `_unlockInfos[1]`. For carNumber 0, every message is turned off.
		for(int i=0;i<4;i++)
		{
			if(i != (carNumber - 1))
			{
				_unlockInfos[i].enabled = false;
			}
			else
			{
				_unlockInfos[i].enabled = true;
			}
		}
	}
	
	void CarLockCheck()
	{
		// Every 3 levels unlock one more car: 3 to 5 gives 2 cars, 12 or more gives 5. Below 3
		// levels the stored value is left alone, and a higher one (all cars bought) is never lowered.
		if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 3 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 6)
	    {
	        // Example: with 4 stored levels and 1 stored car, the value becomes 2; with 5 cars
	        // stored, it stays 5.
	        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(2, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
	    }
	    else if (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 6 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 9)
	    {
	        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(3, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
	    }
	    else if (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 9 && PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) < 12)
	    {
	        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(4, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
	    }
	    else if (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels) >= 12)
	    {
	        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, Mathf.Max(5, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
	    }
	}
}
