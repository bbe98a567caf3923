/*
 * Tests for the title scene, each run through the shared Host helpers. Intro builds the scene's
 * objects inside the IntroManager setup callback, so the pages exist when the manager closes them.
 * Menu registers Intro as the builder for the "Intro" scene before Boot, clicks once and lets 2.5
 * seconds pass so the menu is in place. Each test then clicks GUI textures or projected screen
 * points and advances the clock with Engine.Run or Engine.Step. It then checks StaticVariables,
 * PlayerPrefs and the store and ad counters: GoogleIAB, Chartboost, AdMobAndroid and
 * Application.OpenedURLs.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>The title screen: intro, mode boards, settings and store pages, ads by screen, more games.</summary>
public class MenuTests : Host
{
    /// <summary>The title screen as its scene holds it; the pages are made after the manager, which closes them.</summary>
    static IntroManager Intro()
    {
        // The camera shares the boards' x and sits 15.56 units in front of them at the Advanced
        // board's height, so Advanced projects to the screen centre and the other two just above
        // and below it.
        MainCamera(new Vector3(-20.28255f, 31.4f, 120));
        Make<ClickEventManager>("ClickEventManager");
        return Make<IntroManager>("IntroManager", m =>
        {
            m.beginner = Box("Beginner", new Vector3(-20.28255f, 33, 135.5583f)).gameObject;
            m.advanced = Box("Advanced", new Vector3(-20.28255f, 31.4f, 135.5583f)).gameObject;
            m.extreme = Box("Extreme", new Vector3(-20.28255f, 29.8191f, 135.5583f)).gameObject;
            // The Gui coordinates are screen fractions; the first test expects Btn_Settings back
            // at exactly (0.30, 0.03) once the menu has slid in.
            m.Btn_Settings = Gui("Btn_Setting", 0.3f, 0.03f);
            m.Btn_Store = Gui("Btn_Store", 0.54f, 0.03f);
            m.Btn_MoreGames = Gui("Btn_MoreGames", 0.78f, 0.03f);
            // Both pages are created inside the callback, so they are already assigned when the
            // manager starts.
            m.settingsPage = Make<SettingsPage>("SettingsPage").gameObject;
            m.storePage = Make<StorePage>("StorePage").gameObject;
        });
    }

    /// <summary>The title screen after its first click has skipped the intro and the menu has slid in.</summary>
    static IntroManager Menu()
    {
        // The local is filled by the scene callback, which runs each time "Intro" loads.
        IntroManager intro = null;
        OnScene("Intro", () => intro = Intro());
        Boot();
        // The first test shows that a click anywhere skips the intro, so this point need not hit a
        // button.
        Click(new Vector3(5, 5));
        // 2.5 seconds is the same wait after which the first test finds the choices shown and the
        // buttons at rest.
        Engine.Run(2.5f);
        return intro;
    }

    [Fact]
    public void First_click_skips_the_intro_and_the_menu_slides_in_and_a_return_skips_it_at_once()
    {
        IntroManager intro = null;
        IntroWheel wheel = null;
        OnScene("Intro", () => { intro = Intro(); wheel = Make<IntroWheel>("Wheel"); });
        Boot();
        // The wheel's rotation is sampled before a frame so the next assertion can show it turning
        // while the intro plays.
        Quaternion turned = wheel.transform.rotation;
        Engine.Step(Frame);
        Assert.NotEqual(turned, wheel.transform.rotation);
        Click(new Vector3(5, 5));
        Assert.True(StaticVariables.menuComplete && StaticVariables.introWatched);
        Assert.True(intro.carFinish.activeSelf && !intro.carStart.activeSelf && intro.skipCam.activeSelf);
        Assert.True(intro.FollowCamera == null && intro.CinematicCamera == null);
        // After the skip, the wheel must stop: its rotation 2.5 seconds later is identical.
        turned = wheel.transform.rotation;
        Engine.Run(2.5f);
        Assert.Equal(turned, wheel.transform.rotation);
        Assert.True(intro.Choices.activeSelf);
        Assert.Equal(new Vector3(0.30f, 0.03f, 0), intro.Btn_Settings.transform.position);
        Assert.Equal(new Vector3(0.09f, 0.43f, 0), intro.title.transform.position);
        // The "Intro" callback runs again on this load, so intro now names the new manager. With
        // introWatched still set, the intro is skipped within two frames and menuComplete is
        // cleared.
        Application.LoadLevel("Intro");
        Engine.Run(2 * Frame);
        Assert.True(intro.FollowCamera == null && !intro.carStart.activeSelf && !StaticVariables.menuComplete);
    }

    [Fact]
    public void A_board_click_sets_the_mode_and_opens_level_selection_through_the_loading_screen()
    {
        IntroManager intro = Menu();
        Click(OnScreen(intro.advanced.transform.position));
        // The Advanced board stores the mode as "Advance", not "Advanced", and names
        // LevelSelection as the loading screen's target.
        Assert.Equal(("Advance", "LevelSelection"), (StaticVariables.modeSelected, LoadingGame.levelNameLoad));
        // The scene changes in two steps: LoadingGame after 0.6 seconds, then the target after
        // another 0.6.
        Engine.Run(0.6f);
        Assert.Equal("LoadingGame", Application.loadedLevelName);
        Engine.Run(0.6f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void Loading_screen_loads_the_named_scene_half_a_second_after_it_starts()
    {
        LoadingGame.levelNameLoad = "LevelSelection";
        Load("LoadingGame", () => { });
        // 0.45 seconds is still before the half-second load and 0.55 seconds is after it, so the
        // switch happens between the two checks.
        Engine.Run(0.45f);
        Assert.Equal("LoadingGame", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void Settings_button_slides_the_menu_out_and_opens_the_page_which_boards_cannot_be_chosen_through()
    {
        IntroManager intro = Menu();
        Click(intro.Btn_Settings);
        Assert.True(intro.settingsPage.activeSelf);
        Engine.Run(1);
        // Within one second the title slides up to y 1, out of the menu's place.
        Assert.Equal(1, intro.title.transform.position.y, 3);
        Assert.Equal(new Vector3(0.11f, 0.02f, 0), intro.settingsPage.GetComponent<SettingsPage>().Btn_Home.transform.position);
        Camera.main.transform.position = new Vector3(-20.28255f, 0.8f, 120);
        Click(OnScreen(intro.beginner.transform.position));
        Assert.Null(StaticVariables.modeSelected);
    }

    [Fact]
    public void Store_buy_unpaid_unlocks_nothing_and_the_inventory_restores_owned_products_past_a_hidden_button()
    {
        // The preset of five cars is there to show that the store does not lower an existing
        // count.
        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, 5);
        IntroManager intro = Menu();
        // Every SKU except the first is marked owned, so the no-ads purchase below is unpaid while
        // the others can be restored.
        foreach (string sku in IntegerInApps.Instance.allSkus.Skip(1)) GoogleIAB.markOwnedForTest(sku);
        Click(intro.Btn_Store);
        Engine.Run(1.5f);
        StorePage store = intro.storePage.GetComponent<StorePage>();
        Click(store.Btn_BuyNoAds);
        // The unpaid buy leaves NoAds empty, yet the restore has raised UnlockedLevels to 15.
        Assert.Equal(("", 15), (PlayerPrefs.GetString("NoAds"), PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)));
        // Only the restored products hide their buy buttons; the unpaid no-ads button stays
        // visible.
        Assert.True(store.Btn_BuyNoAds.gameObject.activeSelf && !store.Btn_BuyCars.gameObject.activeSelf && !store.Btn_BuyLevels.gameObject.activeSelf);
        // The inventory query asks for the whole SKU list, the first one included.
        Assert.Equal(IntegerInApps.Instance.allSkus, GoogleIAB.queried);
        Assert.Equal("", GoogleIAB.publicKey);
    }

    [Fact]
    public void Store_products_owned_unlock_stop_ads_hide_their_buttons_and_stay_so_through_car_selection_and_the_next_start()
    {
        // Four levels are preset so that the restored level purchase visibly raises the count to
        // 15.
        PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, 4);
        IntroManager intro = Menu();
        foreach (string sku in IntegerInApps.Instance.allSkus) GoogleIAB.markOwnedForTest(sku);
        Click(intro.Btn_Store);
        Engine.Run(1.5f);
        StorePage store = intro.storePage.GetComponent<StorePage>();
        // ErrorsDuring collects what is logged during both buys, and the test expects nothing.
        string errors = ErrorsDuring(() => { Click(store.Btn_BuyNoAds); Click(store.Btn_BuyCars); });
        // The car browser recalculates cars when it loads, and the bought count of five must
        // survive that.
        Load("CarSelection", () => Make<CarSelection>("CarSelection"));
        Assert.Equal(5, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars));
        // Reloading Intro stands for the next start of the game; purchases must persist through
        // PlayerPrefs.
        Application.LoadLevel("Intro");
        Engine.Run(2 * Frame);
        // A click on the levels button by name after the restart must not throw, even though that
        // product is already owned.
        ClickEventManager.CheckGUIClick("Btn_BuyLevels");
        Assert.Equal("", errors);
        Assert.Equal(("true", 5, 15), (PlayerPrefs.GetString("NoAds"), PlayerPrefs.GetInt(GameEnumCars.UnlockedCars), PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels)));
        // The static introManagerScript names the manager of the reloaded scene, not the one
        // captured before.
        store = IntroManager.introManagerScript.storePage.GetComponent<StorePage>();
        Assert.DoesNotContain(new[] { store.Btn_BuyNoAds, store.Btn_BuyCars, store.Btn_BuyLevels }, b => b.gameObject.activeSelf);
    }

    [Fact]
    public void Ads_follow_the_screens_menu_then_level_fail()
    {
        Boot();
        // The network is marked reachable before any ad is expected.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Load("Intro", () => Intro());
        Engine.Step(Frame);
        // On the menu the GPlus panel is visible and no interstitial is shown straight away.
        Assert.True(GPlus.Instance.visible);
        Assert.Equal((0, 0), (Chartboost.shown, AdMobAndroid.shown));
        // After about five seconds an AdMob interstitial is loaded for the configured unit but not
        // shown.
        Engine.Run(5.1f);
        Assert.Equal((true, "example-admob-config-unit"), (AdMobAndroid.ready, AdMobAndroid.adUnitId));
        Load("LevelFail", () => Make<LevelFailScript>("LevelFail"));
        Engine.Step(Frame);
        // The fail screen shows Chartboost at once; AdMob follows about a second later.
        Assert.Equal((1, 0), (Chartboost.shown, AdMobAndroid.shown));
        Engine.Run(1.1f);
        Assert.Equal((1, 1), (Chartboost.shown, AdMobAndroid.shown));
        Assert.True(GPlus.Instance.visible);
    }

    [Fact]
    public void Ads_keep_to_the_state_lists_the_delay_the_rating_and_no_ads()
    {
        PromiseAdsManager ads = Boot();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // An interstitial is requested first so that MENU has one ready to show.
        AdMobAndroid.requestInterstital("unit");
        ads.ShowAd(GameState.MENU);
        Assert.Equal((0, 1, true), (Chartboost.shown, AdMobAndroid.shown, GPlus.Instance.visible));
        AdMobAndroid.requestInterstital("unit");
        // GAME_PLAY hides the GPlus panel and shows no ad, even with a fresh interstitial loaded.
        ads.ShowAd(GameState.GAME_PLAY);
        Assert.Equal((0, 1, false), (Chartboost.shown, AdMobAndroid.shown, GPlus.Instance.visible));
        // LEVEL_COMPLETE shows Chartboost after about a second and also opens AdIDs.GameUrl once,
        // as a rating prompt.
        ads.ShowAd(GameState.LEVEL_COMPLETE);
        Engine.Run(1.1f);
        Assert.Equal((1, 1), (Chartboost.shown, AdMobAndroid.shown));
        Assert.Equal(AdIDs.GameUrl, Assert.Single(Application.OpenedURLs));
        // The "rated" callback, delivered by SendMessage, stops further rating prompts: the next
        // fail shows Chartboost at once but opens no URL.
        GameObject.Find("PromiseAdsManager").SendMessage("RateCallBack", "rated");
        ads.ShowAd(GameState.LEVEL_FAIL);
        Assert.Equal(2, Chartboost.shown);
        Assert.Single(Application.OpenedURLs);
        // Thirty seconds pass first, so the last check shows that NoAds, not the delay, is what
        // keeps the final ad away.
        Engine.Run(30);
        PlayerPrefs.SetString("NoAds", "true");
        ads.ShowAd(GameState.LEVEL_FAIL);
        Engine.Run(1.1f);
        // With NoAds set, the loaded interstitial is left unshown and still ready.
        Assert.Equal((2, 1, true), (Chartboost.shown, AdMobAndroid.shown, AdMobAndroid.ready));
    }

    [Fact]
    public void More_games_opens_the_package_page_or_the_publisher_search_and_share_opens_the_share_link()
    {
        // Only the two GUI buttons are built; the click manager reacts to them by their names.
        GUITexture more = null, share = null;
        OnScene("Intro", () =>
        {
            MainCamera(Vector3.zero);
            Make<ClickEventManager>("ClickEventManager");
            more = Gui("Btn_MoreGames", 0.1f, 0.1f);
            share = Gui("Btn_fb", 0.5f, 0.1f);
        });
        PromiseAdsManager ads = Boot();
        Click(more);
        Click(share);
        // NeedMoreGames decides the target: the first click opens the package page, and with the
        // flag off the second opens the publisher search.
        ads.NeedMoreGames = false;
        Click(more);
        Assert.Equal(new[] { "market://details?id=com.example.moregames",
            "https://www.facebook.com/sharer/sharer.php?u=market%3A%2F%2Fdetails%3Fid%3Dcom.example.carparking",
            "market://search?q=pub:Example+Studios" }, Application.OpenedURLs);
    }
}
