/*
 * Tests for level selection, the level buttons and the car browser. LevelSelection builds 14 lock
 * overlays and the mode and back buttons, and LocksShown reads the active locks back through the
 * static LockedLevelCheck.lockRemove. Garage builds five kinematic car boxes tagged "CarModels"
 * off stage at x -20. Their in path runs from x -5 to 0 and their out path from x 5 to 20, with
 * the camera path and turntable made after the browser.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level selection with its locks and mode changes, the level buttons, and the car browser.</summary>
public class SelectionTests : Host
{
    static LevelManager LevelSelection()
    {
        MainCamera(Vector3.zero);
        Make<ClickEventManager>("ClickEventManager");
        // The locks are spread across the screen at x i / 14.
        Make<LockedLevelCheck>("Locks", l => l.Lock = Enumerable.Range(0, 14).Select(i => Gui("Lock" + i, i / 14f, 0.5f)).ToArray());
        return Make<LevelManager>("LevelManager", m =>
        {
            m.Btn_NextMode = Gui("Btn_NextMode", 0.9f, 0.5f);
            m.Btn_PrevMode = Gui("Btn_PrevMode", 0.05f, 0.5f);
            m.Btn_Back = Gui("Btn_Back", 0.02f, 0.9f);
        });
    }

    /// <summary>
    /// Returns the indices from 0 to 13 whose lock is active, in ascending order.
    /// </summary>
    static int[] LocksShown() { return Enumerable.Range(0, 14).Where(i => LockedLevelCheck.lockRemove.Lock[i].gameObject.activeSelf).ToArray(); }

    /// <summary>The car browser as its scene holds it: five cars off stage, their paths, and the turntable.</summary>
    static CarSelection Garage()
    {
        MainCamera(new Vector3(0, 0, -10));
        Make<ClickEventManager>("ClickEventManager");
        Make<iTweenPath>("CarInPath", p => { p.pathName = "CarInPath"; p.nodes = new[] { new Vector3(-5, 0, 0), Vector3.zero }; });
        Make<iTweenPath>("CarOutPath", p => { p.pathName = "CarOutPath"; p.nodes = new[] { new Vector3(5, 0, 0), new Vector3(20, 0, 0) }; });
        for (int i = 1; i <= 5; i++) Box("Car0" + i, new Vector3(-20, 0, 0), "CarModels").gameObject.AddComponent<Rigidbody>().isKinematic = true;
        CarSelection garage = Make<CarSelection>("CarSelection", g =>
        {
            g.carInfoArray = Enumerable.Range(1, 5).Select(i => new GameObject("Info" + i)).ToArray();
            g.carPanel = Enumerable.Range(1, 5).Select(i => new GameObject("Panel" + i)).ToArray();
            g._unlockInfos = Enumerable.Range(1, 4).Select(i => Gui("Hint" + i, 0.4f, 0.1f)).ToArray();
        });
        Make<CameraPath>("CameraPath");
        Make<CarDisplayRotation>("Turntable");
        return garage;
    }

    [Fact]
    public void Level_selection_shows_the_mode_and_its_locks_and_changes_mode_with_the_cloud()
    {
        StaticVariables.modeSelected = "Beginner";
        PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, 2);
        Screen.width = 1920;
        LevelManager levels = null;
        Load("LevelSelection", () => levels = LevelSelection());
        Engine.Step(Frame);
        Assert.True(levels.beginner.activeSelf && !levels.advance.activeSelf && !levels.extreme.activeSelf);
        Assert.False(levels.Btn_PrevMode.gameObject.activeSelf);
        Assert.Equal(new[] { 1, 2, 3 }, LocksShown());
        // Lock width follows Screen.width, set to 1920 above, which gives 150 pixels.
        Assert.Equal(150, LockedLevelCheck.lockRemove.Lock[0].pixelInset.width, 3);
        // Two clicks in the same frame move the mode only one step, to "Advance".
        Click(levels.Btn_NextMode);
        Click(levels.Btn_NextMode);
        Assert.Equal("Advance", StaticVariables.modeSelected);
        Engine.Run(0.5f);
        Assert.True(levels.advance.activeSelf && !levels.beginner.activeSelf && levels.Btn_PrevMode.gameObject.activeSelf);
        Assert.Equal(new[] { 4, 5, 6, 7, 8 }, LocksShown());
        Engine.Run(2.5f);
        // After the change the cloud effect has come to rest at x 16.
        Assert.Equal(16, levels.cloudEffect.transform.position.x, 3);
        Click(levels.Btn_PrevMode);
        Engine.Run(0.5f);
        // Back goes through the loading screen to Intro, with the mode already returned to
        // Beginner by Prev.
        Click(levels.Btn_Back);
        Engine.Run(0.6f);
        Assert.Equal(("Intro", "Beginner"), (Application.loadedLevelName, StaticVariables.modeSelected));
    }

    [Fact]
    public void Locks_show_the_levels_of_the_mode_from_the_saved_level_on()
    {
        foreach ((string mode, int low, int high) in new[] { ("Beginner", 0, 3), ("Advance", 4, 8), ("Extreme", 9, 13) })
            for (int unlocked = 0; unlocked <= 15; unlocked++)
            {
                Fresh();
                StaticVariables.modeSelected = mode;
                PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, unlocked);
                Make<LockedLevelCheck>("Locks", l => l.Lock = Enumerable.Range(0, 14).Select(i => Gui("Lock" + i, 0, 0)).ToArray());
                Engine.Step(Frame);
                // Locks run from the saved level minus one, but never below the mode's first
                // index. For example, Beginner with 2 unlocked gives first 1 and locks 1 to 3.
                // Extreme with 15 unlocked gives first 14, past 13, so no lock is shown.
                int first = System.Math.Max(low, unlocked - 1);
                int[] shown = Enumerable.Range(first, System.Math.Max(0, high - first + 1)).ToArray();
                Assert.Equal(shown, LocksShown());
                // Calling LockOn again must leave the same locks shown.
                LockedLevelCheck.lockRemove.LockOn();
                Assert.Equal(shown, LocksShown());
            }
    }

    [Fact]
    public void An_unlocked_level_button_chooses_the_level_and_opens_car_selection_and_a_locked_one_does_nothing()
    {
        StaticVariables.modeSelected = "Beginner";
        PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, 3);
        GUITexture[] buttons = null;
        Load("LevelSelection", () =>
        {
            LevelSelection();
            // Fifteen buttons laid out in 3 rows of 5, from i % 5 and i / 5: index 4 is Lvl05 and
            // index 2 is Lvl03.
            buttons = Enumerable.Range(0, 15).Select(i => Gui("Lvl" + (i + 1).ToString("00"), i % 5 * 0.15f + 0.1f, 0.2f + i / 5 * 0.2f)).ToArray();
        });
        Engine.Step(Frame);
        Click(buttons[4]);
        Assert.Null(StaticVariables.levelSelected);
        Click(buttons[2]);
        Assert.Equal("Level03", StaticVariables.levelSelected);
        Engine.Run(0.6f);
        Assert.Equal("CarSelection", Application.loadedLevelName);
    }

    [Fact]
    public void Level_buttons_open_only_the_levels_reached()
    {
        for (int level = 1; level <= 15; level++)
        {
            string button = "Lvl" + level.ToString("00"), chosen = "Level" + level.ToString("00");
            StaticVariables.levelSelected = null;
            PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, level - 1);
            ClickEventManager.CheckGUIClick(button);
            // Level 1 opens even with nothing unlocked; every other level opens only once
            // UnlockedLevels reaches it.
            Assert.Equal(level == 1 ? chosen : null, StaticVariables.levelSelected);
            PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, level);
            ClickEventManager.CheckGUIClick(button);
            Assert.Equal(chosen, StaticVariables.levelSelected);
        }
    }

    [Fact]
    public void Car_browser_brings_the_cars_in_locks_those_not_won_and_a_click_on_an_unlocked_car_starts_the_level()
    {
        PlayerPrefs.SetInt(GameEnumCars.UnlockedLevels, 3);
        StaticVariables.levelSelected = "Level03";
        CarSelection garage = null;
        Load("CarSelection", () => garage = Garage());
        Engine.Run(1.2f);
        // Three unlocked levels give two cars, and the first car has arrived at the origin.
        Assert.Equal(2, PlayerPrefs.GetInt(GameEnumCars.UnlockedCars));
        Assert.Equal(Vector3.zero, garage.CarModels[0].transform.position);
        Click(garage.Btn_Next);
        Engine.Run(0.5f);
        // Clicking while the next car is still sliding in chooses nothing.
        Click(OnScreen(Vector3.zero));
        Assert.False(StaticVariables.carChosen);
        Engine.Run(0.7f);
        Click(garage.Btn_Next);
        Engine.Run(1.2f);
        // The third car is locked, shows the lock and the second unlock hint, and ignores a click.
        Assert.True(garage.carLock.gameObject.activeSelf && garage._unlockInfos[1].enabled && !garage._unlockInfos[0].enabled);
        Click(OnScreen(Vector3.zero));
        Assert.False(StaticVariables.carChosen);
        Click(garage.Btn_Prev);
        Engine.Run(1.2f);
        Assert.False(garage.carLock.gameObject.activeSelf);
        Click(OnScreen(Vector3.zero));
        // Back on the unlocked second car, a click chooses "2_Car" and the selected level loads
        // 0.6 seconds later.
        Assert.Equal(("2_Car", true), (StaticVariables.carSelected, StaticVariables.carChosen));
        Engine.Run(0.6f);
        Assert.Equal("Level03", Application.loadedLevelName);
    }

    [Fact]
    public void Car_on_show_turns_by_drag_and_a_car_that_leaves_the_path_returns_and_back_goes_to_level_selection()
    {
        CarSelection garage = null;
        CarGoBack goBack = null;
        Load("CarSelection", () =>
        {
            garage = Garage();
            goBack = Add<CarGoBack>(Box("Verge", new Vector3(30, 0, 0), "Untagged", true).gameObject);
            goBack.CarInitial.position = new Vector3(-20, 0, 0);
        });
        Engine.Run(1.2f);
        // A single horizontal drag of -15 pixels turns the car on show to about 90 degrees about y
        // within one second.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-15, 0) } };
        Engine.Step(Frame);
        Input.touches = new Touch[0];
        Engine.Run(1);
        Assert.InRange(garage.CarModels[0].transform.eulerAngles.y, 85, 95);
        Click(garage.Btn_Next);
        Engine.Run(1.2f);
        // A car that reaches the verge trigger at x 30 is put back at CarInitial, set to the
        // off-stage point x -20.
        garage.CarModels[0].transform.position = new Vector3(30, 0, 0);
        Engine.Step(Frame);
        Assert.Equal(goBack.CarInitial.position, garage.CarModels[0].transform.position);
        Click(garage.Btn_Back);
        Engine.Run(0.6f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
