/*
 * Exercises the splash start-up from outside. Each test builds a PromiseAdsManager through Splash
 * or Make, advances the simulated clock with Engine.Run or Engine.Step, and then reads back static
 * settings on AdIDs, CBSettings and IntegerReadXML along with fields of the manager. Config
 * sources come from a Served instance whose Files map is filled before the clock moves. Tests that
 * loop over cases call Fresh at the top of each pass, because several asserted values are static
 * fields that would otherwise carry over between passes. The promo tests call PromoPrefab before
 * Splash.
 */
using System.Globalization;
using System.IO;
using System.Text;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>The splash scene: settings, game config, ad start-up, menu promo, and the ad details file.</summary>
public class StartTests : Host
{
    /// <summary>
    /// Marks the network as reachable, creates the manager, and only then points AdIDs.XML_Url at
    /// the given source. Callers set any backup URL before they run the engine.
    /// </summary>
    static PromiseAdsManager Splash(string configUrl)
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PromiseAdsManager ads = Make<PromiseAdsManager>("PromiseAdsManager");
        AdIDs.XML_Url = configUrl;
        return ads;
    }

    /// <summary>The promo prefab: its image and its close button, each drawn and tappable.</summary>
    static void PromoPrefab()
    {
        // The prefab is registered under Prefabs/MenuAd, and the tests later look for its instance
        // by the name MenuAd(Clone).
        GameObject ad = new GameObject("MenuAd");
        Resources.Add("Prefabs/MenuAd", ad);
        MenuAdButtonHandler handler = ad.AddComponent<MenuAdButtonHandler>();
        handler.MenuAd = PromoPart(ad, "Image", Vector3.zero);
        // With the camera at (0,0,-10), the close button at z = -1 is nine units from it against
        // ten for the image, so the button lies in front.
        handler.CloseButton = PromoPart(ad, "Close", new Vector3(0, 4, -1));
        MainCamera(new Vector3(0, 0, -10));
    }

    /// <summary>
    /// Each part is a Box parented to the ad and given a Renderer, so the handler can draw it.
    /// </summary>
    static GameObject PromoPart(GameObject parent, string name, Vector3 at)
    {
        GameObject part = Box(name, at).gameObject;
        part.transform.parent = parent.transform;
        part.AddComponent<Renderer>();
        return part;
    }

    /// <summary>
    /// Feeds a single Began touch and a click at the same screen point, then clears the touches so
    /// the tap is not seen again on a later frame.
    /// </summary>
    static void Tap(Vector3 screen)
    {
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = screen } };
        Click(screen);
        Input.touches = new Touch[0];
    }

    [Fact]
    public void Splash_reads_the_settings_and_bundled_config_starts_the_ads_and_loads_the_intro()
    {
        // Make is called directly with no URL set and no reachability change, so the expected
        // values are those of the bundled config.
        PromiseAdsManager ads = Make<PromiseAdsManager>("PromiseAdsManager");
        Assert.Equal("Intro", AdIDs.NextLevel);
        Engine.Run(1);
        Assert.Equal(("Example+Studios", "34", "134", 30), (ads.PublisherName, ads.AppodealData, ads.AdmobXmlData, AdIDs.AdDelayTime));
        Assert.Equal(("example-cb-app", "example-cb-secret"), (CBSettings.appId, CBSettings.appSecret));
        Assert.True(Chartboost.started && Chartboost.cached && GPlus.Instance.created);
        // After one second no level is loaded yet, and Intro appears only once NextLevelLoadTime
        // has also passed.
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(AdIDs.NextLevelLoadTime);
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.True(PromiseAdsManager.Instance == ads);
    }

    [Fact]
    public void Online_the_served_config_is_used()
    {
        using (Served web = new Served())
        {
            web.Files["config.xml"] = Config("0_2_3_0");
            PromiseAdsManager ads = Splash(web.Root + "config.xml");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Runs under German culture, where the decimal separator is a comma, so the asserts
            // check that 1.5 and 2.5 are still read as decimals. The finally restores the culture
            // even if the run throws.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Engine.Run(0.2f); }
            finally { CultureInfo.CurrentCulture = culture; }
            Assert.Equal(("Served+Studio", "2", "3", "served-app"), (ads.PublisherName, ads.AppodealData, ads.AdmobXmlData, CBSettings.appId));
            Assert.Equal((1.5f, 2.5f), (IntegerReadXML.levelCompAddDelay, IntegerReadXML.levelFailAddDelay));
        }
    }

    [Fact]
    public void Config_falls_back_from_the_primary_to_the_backup_then_to_the_bundled_file()
    {
        using (Served web = new Served())
        {
            web.Files["backup.xml"] = Config("0_2_3_0");
            web.Files["portal.html"] = Encoding.UTF8.GetBytes("<html><p>Sign in</html>");
            // Each entry is a primary and a backup source. A missing file and an HTML sign-in page
            // both count as failed sources. Only the two pairs whose backup is backup.xml give the
            // served publisher, and the other two fall back to the bundled Example+Studios.
            foreach (string sources in new[] { "missing.xml backup.xml", "portal.html backup.xml", "missing.xml gone.xml", "portal.html portal.html" })
            {
                Fresh();
                string[] urls = sources.Split(' ');
                PromiseAdsManager ads = Splash(web.Root + urls[0]);
                AdIDs.Backup_XML_Url = web.Root + urls[1];
                Engine.Run(0.2f);
                Assert.Equal(urls[1] == "backup.xml" ? "Served+Studio" : "Example+Studios", ads.PublisherName);
            }
        }
    }

    [Fact]
    public void Config_optional_nodes_replace_their_defaults_only_when_present()
    {
        using (Served web = new Served())
        {
            // full.xml carries the Promo and AdDelay nodes and the exit attributes, delay.xml
            // carries only AdDelay and a short exit value, and bare.xml has none. The asserts
            // below check that each value changes only when its node is present.
            web.Files["full.xml"] = Config("0_3_4_0", "<Promo code=\"SERVED\"/><AdDelay seconds=\"40\"/>", "exithtml=\"http://x/exit.html\" adtoaddelay=\"10\"");
            web.Files["delay.xml"] = Config("0_3_4_0", "<AdDelay seconds=\"40\"/>", "exithtml=\"ab\"");
            web.Files["bare.xml"] = Config("0_3_4_0");
            foreach (string file in new[] { "full.xml", "delay.xml", "bare.xml" })
            {
                Fresh();
                PromiseAdsManager ads = Splash(web.Root + file);
                Engine.Run(0.2f);
                bool full = file == "full.xml", delay = file == "delay.xml";
                Assert.Equal(full ? "http://x/exit.html" : "le", ads.ExitPageURL);
                Assert.Equal(full ? "SERVED" : "PROMO2015", ads.PromoCode);
                // In full.xml the adtoaddelay attribute of 10 is expected over the AdDelay node's
                // 40, while bare.xml leaves the delay at 0.
                Assert.Equal(full ? 10 : delay ? 40 : 0, AdIDs.AdDelayTime);
                Assert.Equal(delay ? (25, -40f) : (1, -1f), (PromiseAdsManager.requestAt, PromiseAdsManager.adShownAt));
            }
        }
    }

    [Fact]
    public void Menu_promo_shows_the_served_image_and_a_tap_on_it_opens_its_link_and_moves_on()
    {
        using (Served web = new Served())
        {
            web.Files["promo.png"] = Png(256, 128);
            // img1 is "none" and img2 points at the served PNG, and the test expects that
            // 256-pixel-wide image to be the one drawn.
            web.Files["config.xml"] = Config("1_3_4_0", "<mpad img1=\"none\" img2=\"" + web.Root + "promo.png\" linkto=\"market://details?id=com.example.promo\"/>");
            PromoPrefab();
            Splash(web.Root + "config.xml");
            Engine.Run(0.2f);
            Renderer image = GameObject.Find("Image").renderer;
            Assert.Equal(256, image.material.mainTexture.width);
            Assert.Equal(16, image.transform.localScale.x, 3);
            // Taps the image at the world origin. After one frame the link has been opened exactly
            // once and Intro is loaded.
            Tap(OnScreen(Vector3.zero));
            Engine.Step(Frame);
            Assert.Equal("market://details?id=com.example.promo", Assert.Single(Application.OpenedURLs));
            Assert.Equal("Intro", Application.loadedLevelName);
        }
    }

    [Fact]
    public void Menu_promo_close_moves_on_half_a_second_later_and_a_failed_image_skips_it()
    {
        using (Served web = new Served())
        {
            web.Files["own.png"] = Png(64, 32);
            foreach (string picture in new[] { "own.png", "missing.png" })
            {
                Fresh();
                // The mpad node sets both of its images to none, while the mpad and mpadlinkto
                // attributes supply this pass's own picture and link.
                web.Files["config.xml"] = Config("1_3_4_0", "<mpad img1=\"none\" img2=\"none\" linkto=\"shared\"/>",
                    "mpad=\"" + web.Root + picture + "\" mpadlinkto=\"own\"");
                PromoPrefab();
                Splash(web.Root + "config.xml");
                Engine.Run(0.2f);
                if (picture == "own.png")
                {
                    Assert.Equal(64, GameObject.Find("Image").renderer.material.mainTexture.width);
                    // Taps at (7,4,-1), on the close button's plane. The clone is gone at once,
                    // but Intro is still absent after 0.4 s and present after a further 0.2 s, so
                    // the load falls near half a second.
                    Tap(OnScreen(new Vector3(7, 4, -1)));
                    Assert.Null(GameObject.Find("MenuAd(Clone)"));
                    Engine.Run(0.4f);
                    Assert.Equal("", Application.loadedLevelName);
                    Engine.Run(0.2f);
                }
                else
                {
                    // When the image cannot be downloaded, no promo instance remains and Intro
                    // loads after the usual NextLevelLoadTime.
                    Assert.Null(GameObject.Find("MenuAd(Clone)"));
                    Engine.Run(AdIDs.NextLevelLoadTime);
                }
                Assert.Equal("Intro", Application.loadedLevelName);
            }
        }
    }

    [Fact]
    public void Ad_details_saved_to_the_file_are_read_back_the_same()
    {
        // A uniquely named temp folder holds a copy of EditorDetails.xml under Resources, and
        // dataPath is pointed there, so the save writes to the copy.
        string folder = Path.Combine(Path.GetTempPath(), "addetails-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Resources"));
        File.Copy(Path.Combine(Application.dataPath, "Resources", "EditorDetails.xml"), Path.Combine(folder, "Resources", "EditorDetails.xml"));
        Application.dataPath = folder;
        AdIDs.GetAllIDs();
        AdIDs.GameName = "Renamed";
        AdIDs.Xml_ID = 7;
        AdIDs.NextLevelLoadTime = 3.5f;
        AdIDs.IsPortraitGame = true;
        IntegerReadXML.SaveAdDetails();
        // Clearing the four fields before reading again makes the assert see values loaded from
        // the saved file rather than those left in memory. NextLevel is also expected to stay
        // Intro.
        AdIDs.GameName = null;
        AdIDs.Xml_ID = 0;
        AdIDs.NextLevelLoadTime = 0;
        AdIDs.IsPortraitGame = false;
        AdIDs.GetAllIDs();
        Assert.Equal(("Renamed", 7, 3.5f, true, "Intro"), (AdIDs.GameName, AdIDs.Xml_ID, AdIDs.NextLevelLoadTime, AdIDs.IsPortraitGame, AdIDs.NextLevel));
        // Removes the temp folder and the saved copy inside it.
        Directory.Delete(folder, true);
    }
}
