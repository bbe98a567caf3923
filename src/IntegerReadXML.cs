/*
 * Loads a game's ad and cross-promotion settings from an XML config and turns them into fields
 * that the ad manager subclass reads. LoadXMLData picks the first usable source among the primary
 * URL, the backup URL and a bundled Resources file, and stores it in the shared static xmlDoc.
 * readDataToVariables then reads per-game values from the gameconfigs/g<id> node and from shared
 * nodes, starts Chartboost and sets the AdMob timing statics. Finally it either shows a
 * full-screen menu ad or moves on to the next scene. The menu ad's buttons call LoadMarketURL or
 * CloseMenuAd, and both end in LoadNextLevel, while SaveAdDetails and GetAdDetails write and read
 * the AdIDs settings in a separate EditorDetails.xml.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;
using ChartboostSDK;

/// <summary>
/// Subclassed by PromiseAdsManager; MoreGamesURL and ExitPageURL, set below, come from the base
/// class.
/// </summary>
public class IntegerReadXML : IntegerMoreGames {
		
		/// <summary>
		/// Static, so one loaded config is shared by every instance. It stays null until
		/// LoadXMLData picks a source, and readDataToVariables, showMenuAd and LoadMarketURL all
		/// read it, so none of them may run before that.
		/// </summary>
		internal static XmlDocument xmlDoc;
		/// <summary>
		/// Set only after a menu ad image has downloaded, so a second showMenuAd call does nothing
		/// while a failed one can be tried again.
		/// </summary>
		private bool isMenuAdShown;
		
		[HideInInspector]
		public string CurrentIDInfo;
		[HideInInspector]
		public string CurrentIDPopupInfo;
		[HideInInspector]
		public string CurrentIDLeftPopupInfo;
		[HideInInspector]
		public string CurrentIDRightPopupInfo;
		[HideInInspector]
		public string MenuAdImageURL;
		[HideInInspector]
		public bool IsMenuAdOn;
		[HideInInspector]
		public bool IsChartboostOn;
		[HideInInspector]
		public bool IsNoAdsButton;
		[HideInInspector]
		public string AdmobXmlData = String.Empty;
		[HideInInspector]
		public string AppodealData = String.Empty;

		[HideInInspector]
		public bool CanShowAd = true;
		[HideInInspector]
		public string PublisherName = "Example+Studios";
		[HideInInspector]
		//promotion related
		public string PromoCode = "PROMO2015";
		[HideInInspector]
		public Texture2D MenuAdTexture; 
		[HideInInspector]
		public Texture2D MoreGamesPopupTexture; 

		public AdDetails MenuPopup;
		public AdDetails LevelFailPopup;
		public AdDetails LevelCompletePopup;
		[HideInInspector]
		public static string MoreGamesPackageName = String.Empty;
		/// <summary>
		/// Seconds PromiseAdsManager waits before an AdMob interstitial after a completed level;
		/// levelFailAddDelay does the same for a failed level and stays 0 until the config sets it.
		/// </summary>
		public static float levelCompAddDelay = 1f;
		public static float levelFailAddDelay;
		[HideInInspector]
		public bool NeedMoreGames;
		/// <summary>
		/// Menu ad link taken from the game's own mpadlinkto attribute; while it is empty,
		/// LoadMarketURL uses the shared mpad linkto instead.
		/// </summary>
		private string mpadLinkToNew = String.Empty;

		/// <summary>
		/// Sources are tried in order: primary URL, then backup URL, then the bundled Resources
		/// file. A source that fails or answers with text that is not XML, such as a portal page,
		/// is skipped. With no network, the bundled file is used straight away.
		/// </summary>
		public IEnumerator LoadXMLData()
		{
				yield return new WaitForSeconds(0);
				
				if(IsInternetAvailable())
				{
						WWW www = new WWW(AdIDs.XML_Url);
						yield return www;
						
						if (www.error == null && IsXml(www.text)) 
						{
								xmlDoc = new XmlDocument ();
								// With XmlResolver null the parser does not fetch any DTD or
								// external entity that the downloaded text refers to.
								xmlDoc.XmlResolver = null;
								xmlDoc.LoadXml (www.text);
						} 
						else 
						{
								www = new WWW(AdIDs.Backup_XML_Url);
								yield return www;
								if (www.error == null && IsXml(www.text)) 
								{
										xmlDoc = new XmlDocument ();
										xmlDoc.XmlResolver = null;
										xmlDoc.LoadXml (www.text);
								} 
								else 
								{
										LoadLocalXML();
								}
						}
				}
				else
				{
						LoadLocalXML();
				}
				
				// Runs on whichever source was chosen; if even the bundled file failed, xmlDoc is
				// empty and readDataToVariables throws on its first lookup, which ends this
				// coroutine.
				readDataToVariables();
		}
		
		/// <summary>
		/// True when the downloaded text parses as XML.
		/// </summary>
		static bool IsXml(string text)
		{
				try
				{
						XmlDocument doc = new XmlDocument ();
						doc.XmlResolver = null;
						doc.LoadXml (text);
						return true;
				}
				catch (XmlException)
				{
						// Only XmlException is caught; the parsed copy is discarded and the caller
						// parses the text again.
						return false;
				}
		}
		
		/// <summary>
		/// Reads every setting from xmlDoc in a fixed order, and later steps depend on earlier
		/// ones: the AdMob timing needs AdDelayTime and the final choice needs IsMenuAdOn. A
		/// missing required node or attribute makes Item(0) or GetNamedItem return null and throws,
		/// which skips every later step, including the Chartboost start and the scene change.
		/// </summary>
		void readDataToVariables()
		{
				XmlNodeList nodList = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID);
				CurrentIDInfo = nodList.Item(0).Attributes.GetNamedItem("st").Value;
				nodList = xmlDoc.SelectNodes("gameconfigs/publisher");
				PublisherName = nodList.Item(0).Attributes.GetNamedItem("name").Value;
				nodList = xmlDoc.SelectNodes("gameconfigs/MoreGames");
				MoreGamesPackageName = nodList.Item(0).Attributes.GetNamedItem("url").Value;
				// "need" must read true or false in any case for Boolean.Parse, or this throws.
				NeedMoreGames = System.Boolean.Parse (nodList.Item (0).Attributes.GetNamedItem ("need").Value);
				nodList = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID);
				// The config is written with a dot as the decimal separator on every device, so
				// these values are read in the invariant culture, not the device's locale.
				levelCompAddDelay = float.Parse (nodList.Item (0).Attributes.GetNamedItem ("lcDelay").Value, CultureInfo.InvariantCulture);
				levelFailAddDelay = float.Parse (nodList.Item (0).Attributes.GetNamedItem ("lfDelay").Value, CultureInfo.InvariantCulture);
				if (xmlDoc.SelectNodes ("gameconfigs/Promo").Count > 0) {
						nodList = xmlDoc.SelectNodes ("gameconfigs/Promo");
						PromoCode = nodList.Item (0).Attributes.GetNamedItem ("code").Value;
				}

				Debug.Log ("current id info : " + CurrentIDInfo + " :: " + PromoCode);
				
				// Example: "1_25_3_0" gives IsMenuAdOn true, AppodealData "25", AdmobXmlData "3"
				// and IsNoAdsButton false. Fewer than four parts throws IndexOutOfRangeException.
				// Both flags are only set to true here and never cleared.
				string[] stParts =  CurrentIDInfo.Split('_');
				if(stParts[0] == "1")
				{
						IsMenuAdOn = true;
				}
				
				AppodealData = stParts[1];
				AdmobXmlData = stParts[2];
				
				if(stParts[3] == "1")
				{
						IsNoAdsButton = true;
				}
				
				// Portrait games read the mg1 node and landscape games read mg2; both must carry
				// linkto and exitlinkto.
				if(AdIDs.IsPortraitGame) 
				{
						nodList = xmlDoc.SelectNodes("gameconfigs/mg1");
						MoreGamesURL = nodList.Item(0).Attributes.GetNamedItem("linkto").Value;
						ExitPageURL = nodList.Item(0).Attributes.GetNamedItem("exitlinkto").Value;
				} 
				else 
				{
						nodList = xmlDoc.SelectNodes("gameconfigs/mg2");
						MoreGamesURL = nodList.Item(0).Attributes.GetNamedItem("linkto").Value;
						ExitPageURL = nodList.Item(0).Attributes.GetNamedItem("exitlinkto").Value;
				}
				nodList = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID);
				try{
						// The per-game exithtml attribute replaces the shared exit page only when
						// it is longer than 2 characters; when it is absent, GetNamedItem returns
						// null and the shared value stays.
						if(nodList.Item(0).Attributes.GetNamedItem("exithtml") != null)
						{
								string tempdata = nodList.Item(0).Attributes.GetNamedItem("exithtml").Value;
								if(tempdata != null && tempdata.Length > 2)
								{
										ExitPageURL = tempdata;
								}
						}

				}catch(Exception ee)
				{
						Debug.Log("RenlatiaU5 error no exithtml found in xml.." + ee.Message);
				}
				//On Android
				if(Application.platform == RuntimePlatform.Android)
				{
						using(AndroidJavaClass murl = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
						{
						}
				}
				
				// The optional shared AdDelay node sets the seconds between AdMob ads; a
				// non-integer value throws here because this step is outside any try.
				if(xmlDoc.SelectNodes("gameconfigs/AdDelay").Count > 0)
				{
						nodList = xmlDoc.SelectNodes("gameconfigs/AdDelay");
						String tempTime = nodList.Item(0).Attributes.GetNamedItem("seconds").Value;
						AdIDs.AdDelayTime = int.Parse(tempTime);
				}
				
				nodList = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID);
				// Chartboost gets this game's iOS app ID and secret before it starts. An
				// interstitial is then cached at the default location, so one is ready when
				// PromiseAdsManager shows it.
				string cbAppId = nodList.Item(0).Attributes.GetNamedItem("cbappid").Value;
				string cbSecret = nodList.Item(0).Attributes.GetNamedItem("cbsecret").Value;
				CBSettings.SetIOSAppId(cbAppId);
				CBSettings.SetIOSAppSecret(cbSecret);
				Chartboost.instance.startChartboostWithDynamicIDs();
				Chartboost.cacheInterstitial(CBLocation.Default);
				
				AdIDs.Admob_ID = nodList.Item(0).Attributes.GetNamedItem("admobid").Value;
				PromiseAdsManager.requestAt = AdIDs.AdDelayTime - 15;
				PromiseAdsManager.adShownAt = -AdIDs.AdDelayTime;

				try{
						// The per-game adtoaddelay attribute, when present and non-empty,
						// overrides the shared AdDelay; a value that fails int.Parse is logged and
						// the earlier delay is kept.
						if(nodList.Item(0).Attributes.GetNamedItem("adtoaddelay") != null)
						{
								string tempdata = nodList.Item(0).Attributes.GetNamedItem("adtoaddelay").Value;
								if(tempdata != null && tempdata.Length > 0)
								{
										AdIDs.AdDelayTime= int.Parse(tempdata);
								}
						}
						
				}catch(Exception ee)
				{
						Debug.Log("RenlatiaU5 error no adtoaddelay found in xml.." + ee.Message);
				}
				// Under 15 s there is no room for a 15 s lead time, so the request is made after 1
				// s. Otherwise the request is made 15 s before the delay ends. For example, a
				// delay of 60 gives requestAt 45 and adShownAt -60, so Time.time > -60 + 60
				// allows the first AdMob ad right after start.
				if(AdIDs.AdDelayTime < 15)
				{
						PromiseAdsManager.requestAt = 1;
						PromiseAdsManager.adShownAt = -1;
				}else{
						PromiseAdsManager.requestAt = AdIDs.AdDelayTime - 15;
						PromiseAdsManager.adShownAt = -AdIDs.AdDelayTime;
				}
				// When the menu ad is on and a network route exists, the scene change waits for
				// the ad: its buttons or a failed image download trigger it. Otherwise the next
				// scene loads after NextLevelLoadTime seconds.
				if(IsMenuAdOn && IsInternetAvailable())
				{
						StartCoroutine(showMenuAd());
				}
				else
				{
						StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
				}
				

				GPlus.Instance.Create();
		}
		
		/// <summary>
		/// Loads scene AdIDs.NextLevel after waitTime seconds; the coroutine runs on this
		/// component, so it only completes if the component is still alive then.
		/// </summary>
		public IEnumerator LoadNextLevel(float waitTime)
		{
				yield return new WaitForSeconds(waitTime);
				Application.LoadLevel(AdIDs.NextLevel);
		}
		
		/// <summary>
		/// Image source order: the shared mpad img1 for portrait or img2 for landscape, replaced by
		/// the game's own mpad attribute when that is longer than 2 characters, in which case
		/// mpadlinkto is read as well.
		/// </summary>
		IEnumerator  showMenuAd() 
		{
				if (isMenuAdShown)
						yield break;
				XmlNodeList nodList = xmlDoc.SelectNodes("gameconfigs/mpad");
				if(AdIDs.IsPortraitGame)
				{
						MenuAdImageURL = nodList.Item(0).Attributes.GetNamedItem("img1").Value;
				}
				else
				{
						MenuAdImageURL = nodList.Item(0).Attributes.GetNamedItem("img2").Value;
				}

				nodList = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID);
				try{
						if(nodList.Item(0).Attributes.GetNamedItem("mpad") != null)
						{
								string tempdata = nodList.Item(0).Attributes.GetNamedItem("mpad").Value;
								if(tempdata != null && tempdata.Length > 2)
								{
										MenuAdImageURL = tempdata;
										// If mpad is present but mpadlinkto is not, this line
										// throws and the catch below handles it, keeping the
										// override image with the shared link.
										mpadLinkToNew = nodList.Item(0).Attributes.GetNamedItem("mpadlinkto").Value;
								}
						}
						
				}catch(Exception ee)
				{
						Debug.Log("RenlatiaU5 error no mpad specific to game found in xml.." + ee.Message);
				}
				
				WWW www = new WWW (MenuAdImageURL);
				yield return www;
				// A failed image download skips the ad and goes straight on to the next scene.
				if (www.error == null) 
				{
						MenuAdTexture = www.texture;
						isMenuAdShown = true;
						createObj();
				}
				else
				{
						StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
				}	
		}
		
		/// <summary>
		/// Called from the menu ad's tap handler; the next-scene coroutine starts with zero wait
		/// before the store link opens.
		/// </summary>
		public void LoadMarketURL()
		{
				XmlNodeList nodList = xmlDoc.SelectNodes("gameconfigs/mpad");
				string tempdata = nodList.Item(0).Attributes.GetNamedItem("linkto").Value;
				if(mpadLinkToNew != String.Empty)
				{
						tempdata = mpadLinkToNew;
				}
				StartCoroutine(LoadNextLevel(0));
				Application.OpenURL(tempdata);
		}
		
		public void CloseMenuAd()
		{
				StartCoroutine(LoadNextLevel(0.5f));
		}
		
		/// <summary>
		/// Builds the menu ad from the Prefabs/MenuAd prefab and returns early if a
		/// MenuAdButtonHandler already exists, so only one ad is on screen. The prefab must hold at
		/// least two renderers, which come back in hierarchy order.
		/// </summary>
		void createObj()
		{
				if (FindObjectOfType<MenuAdButtonHandler>()) {
						return;
				}
				GameObject instantiatedAd = Instantiate(
						Resources.Load("Prefabs/MenuAd")) as GameObject;
				Renderer[] renderers = instantiatedAd.GetComponentsInChildren<Renderer>();
				
				// An orthographic camera sees 2 × orthographicSize units vertically and aspect
				// times that horizontally. With size 5 and aspect 1.5 that is 15 wide by 10 high,
				// so the first renderer is scaled to 15 by 10 to cover the view.
				float cameraHeight = Camera.main.orthographicSize * 2;
				float cameraWidth = Camera.main.aspect * cameraHeight;
				Vector2 backgroundSize = new Vector2(cameraWidth, cameraHeight);
				
				renderers[0].transform.localScale = new Vector3(backgroundSize.x, backgroundSize.y, 1);
				renderers[0].material.mainTexture = MenuAdTexture;
				// The second renderer's x becomes half the view width minus its own x scale, which
				// is near the right edge when the camera is centred on x = 0; with width 15 and
				// scale 1 it sits at x = 6.5.
				renderers[1].transform.position = new Vector3( (backgroundSize.x/2) - renderers[1].transform.localScale.x , 
				                                              renderers[1].transform.position.y,
				                                              renderers[1].transform.position.z );
		}
		/// <summary>
		/// Resources.Load takes a path without extension, so a trailing ".xml" is cut off and the
		/// shortened name is written back to AdIDs.Resources_XML_FileName. A missing asset or bad
		/// XML is swallowed and leaves xmlDoc empty.
		/// </summary>
		private void LoadLocalXML()
		{
				try{
						xmlDoc = new XmlDocument();
						if(AdIDs.Resources_XML_FileName.EndsWith(".xml"))
						{
								AdIDs.Resources_XML_FileName = AdIDs.Resources_XML_FileName.Substring(0, AdIDs.Resources_XML_FileName.Length - 4);
						}
						
						TextAsset txtAsset = (TextAsset)Resources.Load(AdIDs.Resources_XML_FileName);
						xmlDoc.LoadXml(txtAsset.text);
				}
				catch(XmlException)
				{
						
				}catch(Exception)
				{
						Debug.Log("Exception ");
						
				}
		}
		
		/// <summary>
		/// Writes the current AdIDs values into Resources/EditorDetails.xml under
		/// Application.dataPath, the project's Assets folder when run in the editor. Each
		/// "//adsetup/..." match anywhere in the file gets the value, numbers and booleans written
		/// with ToString. Nodes that do not exist are not created, so a setting missing from the
		/// file is not saved.
		/// </summary>
		public static void SaveAdDetails()
		{
				
				string str = Application.dataPath+"/Resources/EditorDetails.xml";
				XmlDocument xmldoc = new XmlDocument();
				
				xmldoc.Load(str);
				XmlNodeList xmlNodeList = xmldoc.SelectNodes("//adsetup/AdmobID");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.Admob_ID;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/AppodealKey");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.AppodealKey;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/XmlUrl");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.XML_Url;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/BackUpXmlUrl");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.Backup_XML_Url;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/LocalXmlFileName");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.Resources_XML_FileName;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/XmlID");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.Xml_ID.ToString ();
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/IsPortraitGame");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.IsPortraitGame.ToString ();
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/NextLevel");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.NextLevel;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/LevelLoadTime");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.NextLevelLoadTime.ToString ();
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/AdDelayTime");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.AdDelayTime.ToString ();
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/ClientID");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.ClientID;
				}
				
				xmlNodeList = xmldoc.SelectNodes("//adsetup/LeaderBoardID");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.LeaderBoardID;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/MarketLink");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.GameUrl;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GameName");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.GameName;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GameCaption");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.GameCaption;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GameIconURL");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.IconURL;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GameDescription");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.Description;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GamePackageName");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.GamePackageName;
				}

				xmlNodeList = xmldoc.SelectNodes("//adsetup/GoogleIABKey");
				foreach (XmlNode nod in xmlNodeList)
				{
						nod.InnerText = AdIDs.GoogleIABKey;
				}

				
				xmldoc.Save (str);
		}
		/// <summary>
		/// Reverse of SaveAdDetails: reads EditorDetails through Resources and copies the first
		/// node of each setting into AdIDs. A missing node throws when its InnerText is read, XmlID
		/// must parse as an int, IsPortraitGame as a boolean and LevelLoadTime as an
		/// invariant-culture float.
		/// </summary>
		public static void GetAdDetails ()
		{
				XmlDocument xmldoc = new XmlDocument();
				string xmldata = ((TextAsset)Resources.Load("EditorDetails")).text;
				xmldoc.LoadXml(xmldata);
				
				AdIDs.Admob_ID = xmldoc.SelectNodes("adsetup/AdmobID")[0].InnerText;
				AdIDs.AppodealKey = xmldoc.SelectNodes("adsetup/AppodealKey")[0].InnerText;
				AdIDs.XML_Url = xmldoc.SelectNodes("adsetup/XmlUrl")[0].InnerText;
				AdIDs.Backup_XML_Url = xmldoc.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
				AdIDs.Resources_XML_FileName = xmldoc.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
				AdIDs.Xml_ID = int.Parse (xmldoc.SelectNodes("adsetup/XmlID")[0].InnerText);
				AdIDs.IsPortraitGame = bool.Parse(xmldoc.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
				
				AdIDs.NextLevel = xmldoc.SelectNodes("adsetup/NextLevel")[0].InnerText;
				AdIDs.NextLevelLoadTime = float.Parse (xmldoc.SelectNodes("adsetup/LevelLoadTime")[0].InnerText, CultureInfo.InvariantCulture);
				AdIDs.ClientID = xmldoc.SelectNodes("adsetup/ClientID")[0].InnerText;
				AdIDs.LeaderBoardID = xmldoc.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;
				AdIDs.GameUrl = xmldoc.SelectNodes("adsetup/MarketLink")[0].InnerText;
				AdIDs.GameName = xmldoc.SelectNodes("adsetup/GameName")[0].InnerText;
				AdIDs.GameCaption = xmldoc.SelectNodes("adsetup/GameCaption")[0].InnerText;
				AdIDs.IconURL = xmldoc.SelectNodes("adsetup/GameIconURL")[0].InnerText;
				AdIDs.Description = xmldoc.SelectNodes("adsetup/GameDescription")[0].InnerText;
				AdIDs.GamePackageName = xmldoc.SelectNodes("adsetup/GamePackageName")[0].InnerText;
				AdIDs.GoogleIABKey = xmldoc.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
		}
		
		/// <summary>
		/// Counts only carrier data or local network reachability, which says a route exists, not
		/// that a request will succeed.
		/// </summary>
		public static bool IsInternetAvailable()
		{
				if(Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork 
				   || Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork)
				{
						return true;
				}
				return false;
		}
		
}

/// <summary>
/// Holder for a left and right icon pair: the link and image URLs plus the textures downloaded for
/// them.
/// </summary>
public class AdDetails
{
		
		public string LeftIconURL;
		public string RightIconURL;
		public string LeftIconTextureURL;
		public string RightIconTextureURL;
		public Texture2D LeftIconTexture;
		public Texture2D RightIconTexture;
		
		public AdDetails()
		{
				
		}
}
