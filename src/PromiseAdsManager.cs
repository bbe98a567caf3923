/*
 * Single persistent ad manager. On each game state passed to ShowAd it calls ShowGplus or
 * HideGplus, and shows a Chartboost or AdMob interstitial when the config's state digits allow it;
 * otherwise it may ask for a rating. adShownAt and requestAt, set by readDataToVariables, cap how
 * often AdMob ads appear and schedule the next request before the cap ends.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class PromiseAdsManager : IntegerReadXML {
		private static PromiseAdsManager _instance;
		/// <summary>
		/// Found lazily with FindObjectOfType and cached; returns null when no such object is in
		/// the scene.
		/// </summary>
		public static PromiseAdsManager Instance 
		{
				get 
				{    
						if (_instance == null)
						{
								_instance = FindObjectOfType(typeof(PromiseAdsManager)) as PromiseAdsManager;
						}
						
						return _instance;
				}
		}
		private bool firstTimeToMenu;
		public static float adShownAt = -90f;
		public static int requestAt = 75;
		void Awake()
		{
				// Kept across scene loads, so LoadNextLevel and the Invoke timers keep running
				// after the scene changes.
				DontDestroyOnLoad(this);
				GameObjName = name;
			AdIDs.GetAllIDs();
				Debug.Log("Admob id : " + AdIDs.Admob_ID +" :: GameObj name :: " + GameObjName);
		}
		
		void Start()
		{
				StartCoroutine(LoadXMLData());
		}
		public void ShowAd(GameState currentState)
		{
				
			
				// The first menu visit schedules the first AdMob request 5 s later; later requests
				// come from showAdmobFinalU5.
				if(!firstTimeToMenu && currentState == GameState.MENU)
				{
						firstTimeToMenu = true;
						Invoke("nextAdRequestTime", 5f);
				}
				
				if(currentState == GameState.LEVEL_FAIL || currentState == GameState.LEVEL_COMPLETE || currentState == GameState.MENU)
				{
						if(IsInternetAvailable())
						{
								ShowGplus ();
						}
				}
				else
				{
						HideGplus();
				}

				//Chartboost interstitial
				if(PlayerPrefs.GetString("NoAds", "false") != "true")
				{
						// The state's integer value as text is searched for in the digit string;
						// with AppodealData "25", states 2 and 5 show Chartboost.
						if(AppodealData.Contains((int)currentState + ""))
						{
								ShowChartBoostU5();
								Debug.Log("Renlatia Chartboost working.. ");
						}
				}
				
				//Admob interstitial
				if(Time.time > adShownAt + AdIDs.AdDelayTime && PlayerPrefs.GetString("NoAds", "false") != "true")
				{
						if(AdmobXmlData.Contains((int)currentState + ""))
						{
								if(AdMobAndroid.isInterstitalReady())
								{
										if(currentState == GameState.LEVEL_COMPLETE){
												Invoke("showAdmobFinalU5",levelCompAddDelay);
										}else if(currentState == GameState.LEVEL_FAIL){
												Invoke("showAdmobFinalU5",levelFailAddDelay);
										}else{
												showAdmobFinalU5();
										}
								}
								else
								{
										Debug.Log("Renlatia  Ad not readdy...");
								}
						}
				else
				{
						if(currentState == GameState.MENU && IsMenuAdOn)
						{
								IsMenuAdOn = false;
						}
				}
						
				}
				else
				{
						
						// This branch also runs whenever NoAds is set, so those players see the
						// rate popup at every level end until RateCallBack marks the game rated.
						if(currentState == GameState.LEVEL_COMPLETE || currentState == GameState.LEVEL_FAIL)
						{
								if(PlayerPrefs.GetString("rated","false") != "true")
								{
										ShowRatePopup();
								}
							
						}
				}
		}

		private void ShowChartBoostU5()
		{
						Chartboost.showInterstitial(CBLocation.Default);
						return;
		}
		private void showAdmobFinalU5()
		{
			AdMobAndroid.displayInterstital();
			adShownAt = Time.time;
			// The next ad is requested requestAt seconds after this one, 45 s for a 60 s delay,
			// which leaves it 15 s to load before the cap ends at 60 s.
			Invoke("nextAdRequestTime",requestAt);
				Debug.Log("Renlatia  Ad readdy and Showing.....");
				return;
		}
		private void nextAdRequestTime()
		{
				AdMobAndroid.requestInterstital(AdIDs.Admob_ID);
				Debug.Log("Renlatia requested Ad.");
		}
		public void RemoveAds()
		{
				PlayerPrefs.SetString("NoAds", "true");
		}
		

		IEnumerator NextAdDelay(float waitTime)
		{
				CanShowAd = false;
				yield return new WaitForSeconds (waitTime);
				CanShowAd = true;
		}

		void PromoCallBack(string enteredCode)
		{
				if(enteredCode.ToLower() == PromoCode.ToLower())
				{
						if(PlayerPrefs.HasKey(PromoCode))
						{
								ShowToast("PromoCode used already");
						}
						else
						{
						}
				}
				else
				{
						ShowToast("PromoCode is incorrect..");
				}
		}

		public void RateCallBack(string rateresult)
		{
				// Any result longer than 2 characters counts as rated.
				if(rateresult.Length > 2)
				{
					PlayerPrefs.SetString("rated","true");
				}
		}
		
		public void ShowMoreGamesNew()
		{
				if (Instance.NeedMoreGames) 
				{
						// Opens that package's store page only when the configured name is longer
						// than 3 characters and is not this game's own package; otherwise nothing
						// opens.
						if(MoreGamesPackageName.Length > 3 && MoreGamesPackageName != AdIDs.GamePackageName)
						{
								Application.OpenURL("market://details?id=" + MoreGamesPackageName);
						}
				
				}
				else
				{
						Application.OpenURL (string.Format ("market://search?q=pub:{0}", Instance.PublisherName));
				
				}
		}
	
		void OnGUI()
		{
		}
}
