/*
 * Tests for the win and fail screens and the EnergyBarToolkit helpers. Win boots, loads LevelWin
 * and steps one frame, so the screen's start-up scoring and unlocking have already run when it
 * returns. StaticVariables and PlayerPrefs are therefore set before Win is called. Win and star
 * checks wait 2.1 seconds for the stars to appear.
 */
using System;
using System.Linq;
using ChartboostSDK;
using EnergyBarToolkit;
using UnityEngine;
using Xunit;

/// <summary>The win and fail screens and their buttons, and the EnergyBarToolkit helpers.</summary>
public class ScreenTests : Host
{
    static LevelWinScript Win()
    {
        LevelWinScript win = null;
        Boot();
        Load("LevelWin", () =>
        {
            MainCamera(Vector3.zero);
            Make<ClickEventManager>("ClickEventManager");
            win = Make<LevelWinScript>("LevelWin");
        });
        Engine.Step(Frame);
        return win;
    }

    /// <summary>
    /// Counts the three star effects that are active, from 0 to 3.
    /// </summary>
    static int Stars(LevelWinScript win)
    {
        return new[] { win.Star1Effect, win.Star2Effect, win.Star3Effect }.Count(s => s.activeSelf);
    }

    [Fact]
    public void Win_screen_scores_the_time_adds_the_total_unlocks_the_next_level_and_after_the_last_shows_game_complete()
    {
        StaticVariables.levelTime = 40;
        StaticVariables.currentLevel = 5;
        PlayerPrefs.SetInt(GameEnumCars.totalScore, 1000);
        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, 5);
        LevelWinScript win = Win();
        // levelTime 40 is in the 500-point band, and the total becomes 1000 + 500 = 1500.
        Assert.Equal((500, "500", "1500"), (StaticVariables.levelScore, win.levelScore.text, win.totalScore.text));
        // Winning level 5 unlocks level 6 while the preset five cars stay as they are.
        Assert.Equal((6, 5), (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels), PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        Engine.Run(2.1f);
        Assert.Equal(3, Stars(win));
        Assert.False(win.gameWinPage.activeSelf);
        StaticVariables.gameComplete = true;
        win = Win();
        Assert.True(win.gameWinPage.activeSelf && !win.levelWinPage.activeSelf);
        // A second load with gameComplete set shows the game-complete page without adding the
        // score again.
        Assert.Equal(1500, PlayerPrefs.GetInt(GameEnumCars.totalScore));
        // Btn_GHome clears gameComplete, so the next win screen scores and stars normally again.
        ClickEventManager.CheckGUIClick("Btn_GHome");
        win = Win();
        Engine.Run(2.1f);
        Assert.Equal(("500", 3), (win.levelScore.text, Stars(win)));
    }

    [Theory]
    [InlineData(45, 500, 3)]
    [InlineData(46, 350, 2)]
    [InlineData(120, 350, 2)]
    [InlineData(121, 200, 1)]
    public void Win_scores_by_time_band_with_one_to_three_stars(float time, int score, int stars)
    {
        StaticVariables.levelTime = time;
        LevelWinScript win = Win();
        Engine.Run(2.1f);
        Assert.Equal((score, stars), (StaticVariables.levelScore, Stars(win)));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 2)]
    [InlineData(4, 2)]
    [InlineData(5, 3)]
    [InlineData(8, 4)]
    [InlineData(10, 4)]
    [InlineData(11, 5)]
    public void Cars_unlock_one_for_every_three_levels_won_on_the_win_screen_and_in_the_car_browser(int won, int cars)
    {
        StaticVariables.currentLevel = won;
        Win();
        Assert.Equal((won + 1, cars), (PlayerPrefs.GetInt(GameEnumCars.UnlockedLevels), PlayerPrefs.GetInt(GameEnumCars.UnlockedCars)));
        // Cars are reset to zero so that the car browser must recalculate the same count by
        // itself.
        PlayerPrefs.SetInt(GameEnumCars.UnlockedCars, 0);
        Load("CarSelection", () => Make<CarSelection>("CarSelection"));
        Engine.Step(Frame);
        Assert.Equal(cars, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars));
    }

    [Fact]
    public void Fail_screen_slides_its_buttons_in_and_asks_for_the_fail_ad()
    {
        LevelFailScript fail = null;
        Boot();
        Load("LevelFail", () => fail = Make<LevelFailScript>("LevelFail"));
        Engine.Run(1.7f);
        Assert.Equal(new Vector3(0.05f, 0.02f, 0), fail.Btn_Home.transform.position);
        Assert.Equal(new Vector3(0.75f, 0.02f, 0), fail.Btn_MoreGames.transform.position);
        // The failed banner comes to rest at z -0.2 once the slide-in is done.
        Assert.Equal(-0.2f, fail.Failed.transform.position.z, 3);
        Assert.Equal(1, Chartboost.shown);
    }

    [Fact]
    public void Retry_on_the_win_screen_replays_the_level_at_normal_speed()
    {
        StaticVariables.currentLevelName = "Level04";
        LevelWinScript win = Win();
        Engine.Run(1.5f);
        // Slow motion is forced so that Retry can be shown to restore normal speed at once, before
        // the reload.
        Time.timeScale = 0.3f;
        Click(win.Btn_Retry);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(1.2f);
        Assert.Equal("Level04", Application.loadedLevelName);
    }

    [Fact]
    public void Win_fail_and_back_buttons_go_where_they_name_through_the_loading_screen()
    {
        // Each case is (button, current level, scene, expected target). Next on level 15 returns
        // to LevelWin because it is the last level.
        var cases = new[] { ("Btn_Home", 3, "LevelWin", "Intro"), ("Btn_GHome", 15, "LevelWin", "Intro"),
            ("Btn_NextLevel", 14, "LevelWin", "LevelSelection"), ("Btn_NextLevel", 15, "LevelWin", "LevelWin"),
            ("Btn_NextLevelFail", 3, "LevelFail", "LevelSelection"), ("Btn_Back", 3, "CarSelection", "LevelSelection") };
        foreach ((string button, int level, string scene, string next) in cases)
        {
            // Each case starts from Fresh() so that none inherits the previous case's scene or
            // flags.
            Fresh();
            Load(scene, () => { });
            StaticVariables.currentLevel = level;
            StaticVariables.gameComplete = button == "Btn_GHome";
            ClickEventManager.CheckGUIClick(button);
            Engine.Step(Frame);
            Assert.Equal(("LoadingGame", next), (Application.loadedLevelName, LoadingGame.levelNameLoad));
            Assert.Equal(level == 15 && button == "Btn_NextLevel", StaticVariables.gameComplete);
        }
    }

    [Fact]
    public void EnergyBarToolkit_helpers_make_and_find_children_and_parents_transform_matrices_and_report_errors()
    {
        GameObject root = new GameObject("Root");
        GUIText label = MadTransform.CreateChild<GUIText>(root.transform, "Label");
        GUITexture icon = MadTransform.CreateChild<GUITexture>(label.transform, "Icon");
        // Copying the label also copies its Icon child, so two textures can be found below the
        // root.
        GameObject copy = MadTransform.CreateChild(root.transform, "Copy", label.gameObject);
        Assert.Same(label, MadTransform.FindChild<GUIText>(root.transform));
        Assert.Same(icon, MadTransform.FindChild<GUITexture>(root.transform));
        // FindChildren returns the original icon first and then the copy's icon.
        Assert.Equal(new[] { icon, copy.transform.GetChild(0).guiTexture }, MadTransform.FindChildren<GUITexture>(root.transform));
        Assert.Same(label, MadTransform.FindParent<GUIText>(icon.transform));
        label.text = "75%";
        // Copying from a component keeps its text and leaves exactly one GUIText on the new
        // object.
        GUIText copied = MadTransform.CreateChild(root.transform, "Copied", label);
        Assert.Equal(("75%", 1), (copied.text, copied.gameObject.GetComponents<GUIText>().Length));
        Matrix4x4 m = Matrix4x4.identity;
        MadMatrix.Translate(ref m, 1, 2, 3);
        MadMatrix.Scale(ref m, 2, 2, 2);
        MadMatrix.Rotate(ref m, 0, 0, 90);
        // Each call left-multiplies: the translation (1, 2, 3) is scaled to (2, 4, 6), and
        // rotating 90 degrees about z turns it into (-4, 2, 6).
        Assert.Equal((-4, 2, 6), ((int)Math.Round(m[0, 3]), (int)Math.Round(m[1, 3]), (int)Math.Round(m[2, 3])));
        // MadDebug.Internal logs the message followed by the internal-error line.
        Assert.StartsWith("Bar broken\nThis is an internal error.", ErrorsDuring(() => MadDebug.Internal("Bar broken")));
    }
}
