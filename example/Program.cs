// The host's part for the game's first scene, as the engine would load it: the splash object
// holding PromiseAdsManager. It runs frames until AdIDs.NextLevel has loaded and prints what the
// game did.
using System;
using ChartboostSDK;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Engine.SceneLoaded += name => Console.WriteLine("# scene loaded: " + name + " at " + Time.time.ToString("0.00") + " s");
        GameObject splash = new GameObject("PromiseAdsManager");
        splash.SetActive(false);
        PromiseAdsManager ads = splash.AddComponent<PromiseAdsManager>();
        splash.SetActive(true);
        Console.WriteLine("# settings: next level " + AdIDs.NextLevel + " after " + AdIDs.NextLevelLoadTime + " s, config " + AdIDs.Resources_XML_FileName + ", game " + AdIDs.GameName);

        while (Application.loadedLevelName != AdIDs.NextLevel && Time.time < 30) Engine.Step(1f / 60);

        Console.WriteLine("# config: publisher " + ads.PublisherName + ", ad delay " + AdIDs.AdDelayTime + " s, Chartboost states " + ads.AppodealData + ", AdMob states " + ads.AdmobXmlData + ", more games " + IntegerReadXML.MoreGamesPackageName);
        Console.WriteLine("# ads: Chartboost app " + CBSettings.appId + " started " + Chartboost.started + ", interstitial cached " + Chartboost.cached + ", AdMob unit " + AdIDs.Admob_ID + ", +1 button created " + GPlus.Instance.created);
        Console.WriteLine("# ads object kept: " + (PromiseAdsManager.Instance == ads) + ", scene now " + Application.loadedLevelName);
        return Application.loadedLevelName == AdIDs.NextLevel ? 0 : 1;
    }
}
