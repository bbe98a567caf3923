/*
 * Turns mouse-up clicks on legacy GUI elements into scene changes, car browsing, menu pages and
 * Google Play billing purchases, and hides store buttons for items already unlocked. Update
 * hit-tests the main camera's GUILayer and passes the clicked element's name to the static
 * CheckGUIClick switch. Billing callbacks from GoogleIABManager are subscribed in OnEnable and
 * removed in OnDisable. They write unlock counts to PlayerPrefs, and checkLocks and the level
 * buttons read those counts back. Every scene change first sets LoadingGame.levelNameLoad to the
 * target scene and then loads the LoadingGame scene.
 */
using UnityEngine;
using System;
using Prime31;
using System.Collections.Generic;
using System.Security.Cryptography;

public class ClickEventManager : MonoBehaviour 
{
    private bool mgamesclicked;
    void Start () 
    {
        // Cleared each time this component starts; the level buttons in CheckGUIClick set it back
        // to true when a level is picked.
        StaticVariables.levelChosen=false;
        checkLocks();
    }

    void OnEnable()
    {
        // These static events outlive scenes, so each subscription here is paired with a removal
        // in OnDisable; without it a destroyed instance would keep receiving callbacks.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // HitTest returns null when no GUIElement is under the pointer, and CheckGUIClick then
            // returns at once.
            GUIElement clicked = Camera.main.GetComponent<GUILayer>().HitTest(Input.mousePosition);
            CheckGUIClick(clicked != null ? clicked.name : null);
        }
    }

    void checkLocks()
    {
        
        // Store buttons are only checked in the Intro scene. GameObject.Find returns null for a
        // missing or already inactive button, so the ?. skips it instead of throwing.
        if (Application.loadedLevelName=="Intro") 
        {
            print("store Checking...............");

            if(PlayerPrefs.GetString("NoAds")=="true")
            {
                GameObject.Find("Btn_BuyNoAds")?.gameObject.SetActive(false);
            }

            // These thresholds are the same values the purchase handlers write. Buying all cars
            // stores 5, and 5 >= 5 hides Btn_BuyCars; buying all levels stores 15, and 15 >= 15
            // hides Btn_BuyLevels. Reaching those counts through normal play hides the buttons
            // too.
            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)>=5)
            {
                GameObject.Find("Btn_BuyCars")?.gameObject.SetActive(false);
            }

            if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=15)
            {
                GameObject.Find("Btn_BuyLevels")?.gameObject.SetActive(false);
            }
        }
        else
        {
            print("store is not checking.............");
        }

    }
    
    /// For IAB
	

    void purchaseSucceededEvent( GooglePurchase purchase ) 
    {
        // Each branch matches one product id, applies its unlock (ad removal, or persisting the
        // full car or level count), and hides that product's button.
        if(purchase.productId=="com.integer.rooftopcarparking.noads")
        {
            PromiseAdsManager.Instance.RemoveAds();
            GameObject.Find("Btn_BuyNoAds")?.gameObject.SetActive(false);
        }

        if(purchase.productId=="com.integer.rooftopcarparking.unlockallcars")
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedCars,5);
            GameObject.Find("Btn_BuyCars")?.gameObject.SetActive(false);
        }

        if(purchase.productId=="com.integer.rooftopcarparking.unlockalllevels")
        {
            PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels,15);
            GameObject.Find("Btn_BuyLevels")?.gameObject.SetActive(false);
        }
        // Re-applies the stored unlock state to the store buttons; this only has an effect in the
        // Intro scene.
        checkLocks();
    }
    
    
    void purchaseFailedEvent( string error, int errorCode )
    {
        // After a failed purchase, ownership of the three products is queried again. The answer
        // arrives in queryInventorySucceededEvent or queryInventoryFailedEvent.
        string[] skus = new string[] { "com.integer.rooftopcarparking.noads",
             "com.integer.rooftopcarparking.unlockallcars", "com.integer.rooftopcarparking.unlockalllevels" };
        GoogleIAB.queryInventory( skus );
    }
    
    
    void queryInventoryFailedEvent( string error )
    {
    }
    
    
    /// <summary>
    /// Owned purchases write the same fixed counts as a fresh purchase, so repeated queries leave
    /// PlayerPrefs with the same values.
    /// </summary>
    void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
        Prime31.Utils.logObject( purchases );
        Prime31.Utils.logObject( skus );

        foreach(GooglePurchase p in purchases)
        {
            if(p.productId=="com.integer.rooftopcarparking.unlockallcars")
            {
                PlayerPrefs.SetInt(GameEnumCars.UnlockedCars,5);
                GameObject.Find("Btn_BuyCars")?.gameObject.SetActive(false);
            }
            
            if(p.productId=="com.integer.rooftopcarparking.unlockalllevels")
            {
                PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels,15);
                GameObject.Find("Btn_BuyLevels")?.gameObject.SetActive(false);
            }
        }
        checkLocks();

    }



	/// <summary>
	/// Because this method is static, it reads no instance state. It acts through static fields,
	/// singletons and scene loads, and names not listed in the switch do nothing.
	/// </summary>
	public static void CheckGUIClick(string clickedGUI)
	{
		if(clickedGUI==null)
			return;

		Debug.Log(clickedGUI);
		switch(clickedGUI)
		{
			case "Btn_PromoCode":
				
                print("Enter PromoCode");
                print("Prmocode");
				break;

			case "Btn_Home":
				// Time.timeScale is global and survives scene loads, so it is reset to 1 first;
				// otherwise a paused scale of 0 would freeze the next scene.
				Time.timeScale = 1.0f;
				// The target scene goes into LoadingGame.levelNameLoad, and then the LoadingGame
				// scene is loaded; every navigation case below follows this order.
				LoadingGame.levelNameLoad="Intro";
				Application.LoadLevel("LoadingGame");
				break;

			case "Btn_Retry":
				Time.timeScale = 1.0f;
                // Retry reloads whatever scene name is stored in currentLevelName.
                LoadingGame.levelNameLoad=StaticVariables.currentLevelName;
				Application.LoadLevel("LoadingGame");
				break;

			case "Btn_Next":
                // The flag is set before the car is switched, so it is already true when CarNext
                // runs.
                StaticVariables.tappedNextCar=true;
                CarSelection.CarChoice.CarNext();

 				break;

			case "Btn_Prev":
                StaticVariables.tappedNextCar=true;
                CarSelection.CarChoice.CarPrev();
				break;

			case "Btn_MoreGames":
                print("More Games Pressed");
                PromiseAdsManager.Instance.ShowMoreGamesNew();
				break;

			case "Btn_Setting":
				IntroManager.introManagerScript.SettingsPage();
				break;

			case "Btn_Store":
				IntroManager.introManagerScript.StorePage();
				break;

			case "Btn_Back":

				// The Back target depends on the current scene: CarSelection goes to
				// LevelSelection, LevelSelection goes to Intro, and any other scene does nothing.
				if(Application.loadedLevelName=="CarSelection")
				{
					LoadingGame.levelNameLoad="LevelSelection";
					Application.LoadLevel("LoadingGame");
				}
                else if(Application.loadedLevelName=="LevelSelection")
                {
                    LoadingGame.levelNameLoad = "Intro";
                    Application.LoadLevel("LoadingGame");
                }
				break;

			case "Btn_NextLevel":

				// Level 14 returns to LevelSelection with gameComplete false. Level 15 fails the
				// check and goes to LevelWin with gameComplete true.
				if(StaticVariables.currentLevel<15)
				{
                    StaticVariables.gameComplete=false;
					LoadingGame.levelNameLoad="LevelSelection";
					Application.LoadLevel("LoadingGame");
				}
				else
				{
                    StaticVariables.gameComplete=true;
					LoadingGame.levelNameLoad="LevelWin";
					Application.LoadLevel("LoadingGame");
				}

				break;

			case "Btn_NextLevelFail":

				LoadingGame.levelNameLoad="LevelSelection";
				Application.LoadLevel("LoadingGame");
				break;

			// Unlike Btn_Home, this also clears gameComplete before returning to Intro.
			case "Btn_GHome":
				Time.timeScale = 1.0f;
				StaticVariables.gameComplete = false;
				LoadingGame.levelNameLoad="Intro";
				Application.LoadLevel("LoadingGame");
				break;

			#region Levels
			// Level 1 opens without a check. Each later LvlNN needs UnlockedLevels >= NN. With a
			// stored count of 4, Lvl01 to Lvl04 open and Lvl05 does nothing. A missing key reads
			// as 0, so only Lvl01 opens.
			case "Lvl01":
				StaticVariables.levelSelected="Level01";
				StaticVariables.levelChosen=true;
				LoadingGame.levelNameLoad="CarSelection";
				Application.LoadLevel("LoadingGame");
				break;

			case "Lvl02":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=2)
				{
					StaticVariables.levelSelected="Level02";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl03":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=3)
				{
					StaticVariables.levelSelected="Level03";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl04":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=4)
				{
					StaticVariables.levelSelected="Level04";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl05":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=5)
				{
					StaticVariables.levelSelected="Level05";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl06":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=6)
				{
					StaticVariables.levelSelected="Level06";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl07":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=7)
				{
					StaticVariables.levelSelected="Level07";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl08":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=8)
				{
					StaticVariables.levelSelected="Level08";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl09":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=9)
				{
					StaticVariables.levelSelected="Level09";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl10":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=10)
				{
					StaticVariables.levelSelected="Level10";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl11":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=11)
				{
					StaticVariables.levelSelected="Level11";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl12":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=12)
				{
					StaticVariables.levelSelected="Level12";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl13":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=13)
				{
					StaticVariables.levelSelected="Level13";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl14":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=14)
				{
					StaticVariables.levelSelected="Level14";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			case "Lvl15":
				if(PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)>=15)
				{
					StaticVariables.levelSelected="Level15";
					StaticVariables.levelChosen=true;
					LoadingGame.levelNameLoad="CarSelection";
					Application.LoadLevel("LoadingGame");
				}
				break;

			#endregion

		

			case "Btn_fb":
                print("Btn_fb pressed");
                IntegerMoreGames.Share();
				break;

			case "Btn_fbmsg":
				print("Btn_fbmsg pressed");
				
				break;

			case "Btn_Twt":
				print("Btn_Twt pressed");
				break;

			case "Btn_Whatsapp":
				print("Btn_Whatsapp pressed");
				break;

				
			case "Btn_BuyNoAds":
                print("NoAds");
				// The index into allSkus must match the button: 0 for no ads, 1 for cars, 2 for
				// levels. The result comes back through purchaseSucceededEvent or
				// purchaseFailedEvent.
				GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[0]);
				break;
				
			case "Btn_BuyCars":
				print("Bought Cars");
				GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[1]);
				break;
				
			case "Btn_BuyLevels":
				print("Bought Levels");
				GoogleIAB.purchaseProduct(IntegerInApps.Instance.allSkus[2]);
				break;
		
		}
	}

	
	
}
