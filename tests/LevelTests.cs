/*
 * Each test builds a level scene through the Host helpers, registering the car prefab first
 * because the level spawns its clone. It then moves the car, either by teleporting it or by
 * setting touches, steps frames, and checks the game's statics, scene objects and loaded level
 * name. Exact values such as penalties, bar values and timer ranges come from the times stepped
 * and the box positions laid out here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level: start, driving, crashes, parking, cameras, scenery and pause.</summary>
public class LevelTests : Host
{
    /// <summary>
    /// The spawned car is looked up by the name Instantiate gives a clone of the "1_Car" prefab
    /// registered by CarPrefab.
    /// </summary>
    static GameObject Car() { return GameObject.Find("1_Car(Clone)"); }
    static GUITexture Control(string name) { return GameObject.Find(name).guiTexture; }

    /// <summary>Puts the car somewhere and lets physics see it there.</summary>
    static void Drive(GameObject car, float x, float z)
    {
        // A teleport, not a drive: the new position skips everything in between, and the two
        // frames that follow let trigger and collision checks see the car at its new place.
        car.transform.position = new Vector3(x, 0, z);
        Engine.Run(2 * Frame);
    }

    [Fact]
    public void Level_start_spawns_the_chosen_car_and_sets_the_level_up()
    {
        CarPrefab();
        GPlus.Instance.Create();
        GPlus.Instance.ShowPlusButton();
        // The G+ button is created and shown before the level loads, so the later check shows that
        // loading the level hides it.
        GameManager manager = Level("Level01");
        Assert.Equal(Vector3.zero, Car().transform.position);
        Engine.Step(Frame);
        Assert.Equal((1, "Level01"), (StaticVariables.currentLevel, StaticVariables.currentLevelName));
        // Explosion and smoke start inactive, and the PenaltyTime GUI built by Level is expected
        // to be gone once the level has set itself up.
        Assert.True(!manager.explosion.activeSelf && !manager.smoke1.activeSelf && GameObject.Find("PenaltyTime") == null);
        // The Cone is tagged obstacle and parented under VLC, and the level is expected to add the
        // VLC component to it.
        Assert.NotNull(GameObject.Find("Cone").GetComponent<VLC>());
        Assert.False(GPlus.Instance.visible);
        Engine.Run(4.1f);
        // After 4.1 s the help popup is expected to have faded to zero alpha, checked to three
        // decimals, and the mission timer to match the 4.1 s run to one decimal.
        Assert.Equal(0, manager.HelpPopUp.guiTexture.color.a, 3);
        Assert.Equal(4.1f, TimerControl.missionTimer, 1);
    }

    [Fact]
    public void Pedals_drive_the_car_forward_brake_it_to_a_halt_and_after_a_downward_swipe_drive_it_backward()
    {
        CarPrefab();
        Level("Level02");
        GameObject car = Car();
        Engine.Step(Frame);
        Finger(Control("Acceleration"), TouchPhase.Moved);
        Engine.Run(1);
        Assert.True(car.rigidbody.velocity.z > 1);
        Finger(Control("Acceleration"), TouchPhase.Ended);
        Engine.Step(Frame);
        Finger(Control("Brake"), TouchPhase.Moved);
        Engine.Run(1);
        // After a second of braking the drag is expected to be high while the body still moves;
        // two more seconds later the car is expected to be held kinematic.
        Assert.True(car.rigidbody.drag > 5 && !car.rigidbody.isKinematic);
        Engine.Run(2);
        Assert.True(car.rigidbody.isKinematic);
        Finger(Control("Brake"), TouchPhase.Ended);
        Engine.Step(Frame);
        // A null element gives an empty touch array, so this frame has no finger at all; only then
        // is the car expected to be free again with drag back at 0.1.
        Finger(null, TouchPhase.Ended);
        Engine.Step(Frame);
        Assert.Equal((false, 0.1f), (car.rigidbody.isKinematic, car.rigidbody.drag));
        // A downward swipe of 20 on the gear lever is what switches to reverse, so the same
        // accelerator touch afterwards must give a negative z velocity.
        Finger(Control("GearLever"), TouchPhase.Moved, 0, -20);
        Engine.Step(Frame);
        Finger(Control("Acceleration"), TouchPhase.Moved);
        Engine.Run(1);
        Assert.True(car.rigidbody.velocity.z < -1);
    }

    [Fact]
    public void Steering_wheel_turns_the_car_its_gauge_and_wheel_parts_follow_and_it_rights_itself()
    {
        GameObject prefab = CarPrefab();
        CarController controller = prefab.GetComponent<CarController>();
        // These parts are added to the prefab before Level runs, so the spawned clone carries them
        // and GameObject.Find can reach them by name.
        Part(prefab, "Speedo", Vector3.zero).AddComponent<CarGUI>().car = controller;
        Wheel wheel = Part(prefab, "WheelFL", new Vector3(0.5f, 0, 0.8f)).AddComponent<Wheel>();
        wheel.car = controller;
        wheel.wheelModel = Part(prefab, "Tyre", new Vector3(0.5f, -0.3f, 0.8f)).transform;
        wheel.suspensionSpringPos = 0.2f;
        Part(prefab, "Mudguard", new Vector3(0.5f, 0, 1.2f)).AddComponent<Mudguard>().wheel = wheel;
        Part(prefab, "Spring", new Vector3(0.5f, 0, 0.8f)).AddComponent<Suspension>().wheel = wheel;
        Level("Level03");
        GameObject car = Car();
        Engine.Step(Frame);
        // The index in Select makes two fingers: the accelerator held with no movement and the
        // steering wheel swiped 30 to the right.
        Input.touches = new[] { Control("Acceleration"), Control("SteeringWheel") }
            .Select((t, i) => new Touch { phase = TouchPhase.Moved, position = Middle(t), deltaPosition = new Vector2(30 * i, 0) }).ToArray();
        Engine.Run(1);
        Assert.Equal(-1, steerworking.SteerAngle);
        Assert.InRange(car.transform.eulerAngles.y, 1, 90);
        Assert.Matches(@"^\d+ mph \nGear: [1-5]/5\n", GameObject.Find("Speedo").guiText.text);
        // The mudguard is expected to turn 30 degrees about y while keeping its z of 1.2, and the
        // spring to stay at the 0.2 set as suspensionSpringPos.
        Assert.Equal(30, GameObject.Find("Mudguard").transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(1.2f, GameObject.Find("Mudguard").transform.localPosition.z, 3);
        Assert.Equal(0.2f, GameObject.Find("Spring").transform.localPosition.y, 3);
        Finger(Control("Acceleration"), TouchPhase.Ended);
        Engine.Step(Frame);
        Input.touches = new Touch[0];
        car.rigidbody.velocity = Vector3.zero;
        // The car is stopped and turned upside down with no touches, so the turn to upright and
        // the rise above y 0.99 within 3.5 s must come from self-righting alone.
        car.transform.rotation = Quaternion.Euler(0, 0, 180);
        Engine.Run(3.5f);
        Assert.True(car.transform.up.y > 0.99f && car.transform.position.y > 0.99f);
    }

    [Fact]
    public void Obstacle_hits_add_penalties_and_damage_sound_the_obstacle_and_the_third_fails_the_level()
    {
        CarPrefab();
        GameManager manager = Level("Level04");
        GameObject car = Car();
        Engine.Step(Frame);
        DamageDisplay damage = DamageDisplay._changeDamage;
        for (int hit = 1; hit <= 3; hit++)
        {
            // The Cone sits at z 20, so this teleport hits it; going back to z 0 leaves it, so
            // each loop pass is a new hit. The penalties run 15, 30 and 45.
            Drive(car, 0, 20);
            Assert.Equal(15 * hit, StaticVariables._penaltyTime);
            Assert.Equal(hit == 1 ? damage._firstHit : damage._finalHit, damage.guiTexture.texture);
            Drive(car, 0, 0);
        }
        // Three 15 s penalties give 45, and the range leaves room for the few frames actually
        // stepped.
        Assert.InRange(TimerControl.missionTimer, 45, 46);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "One shot audio" && o.audio.clip == manager.vlcSound));
        Assert.True(manager.smoke1.activeSelf && GameObject.Find("PlayAreaControls") == null);
        Engine.Run(1.6f);
        Assert.Equal("LevelFail", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("ExplosionArea")]
    [InlineData("Ground")]
    [InlineData("toppled")]
    public void Explosions_fail_at_once_bottom_hits_count_and_a_toppled_car_fails_at_its_hit(string what)
    {
        // The bottom trigger and the hazard both sit at y -0.4, so teleporting to z 10 puts the
        // bottom in the hazard; the tag chosen per case decides the outcome.
        Part(CarPrefab(), "Bottom", new Vector3(0, -0.4f, 0)).AddComponent<Bottomhit>();
        GameManager manager = Level("Level05", () => Box("Hazard", new Vector3(0, -0.4f, 10), what == "toppled" ? "obstacle" : what));
        Engine.Step(Frame);
        if (what == "toppled") Car().transform.rotation = Quaternion.Euler(0, 0, 180);
        Drive(Car(), 0, 10);
        // Only a Ground hit costs 15 and leaves the level running; ExplosionArea and a toppled
        // obstacle hit fail the level without a penalty.
        Assert.Equal(what == "Ground" ? 15 : 0, StaticVariables._penaltyTime);
        Assert.Equal(what == "ExplosionArea", manager.explosion.activeSelf);
        Engine.Run(1.6f);
        Assert.Equal(what == "Ground" ? "Level05" : "LevelFail", Application.loadedLevelName);
    }

    static ParkingTrigger ParkingLevel(string level)
    {
        ParkingTrigger spot = null;
        Level(level, () =>
        {
            Box("Marker1", new Vector3(0, 0, 5), "Path", true);
            Box("Marker2", new Vector3(0, 0, 10), "Path", true);
            Make<EnergyBar>("BarSlider");
            spot = Make<ParkingTrigger>("ParkingSpot", p =>
            {
                BoxCollider area = p.gameObject.AddComponent<BoxCollider>();
                area.isTrigger = true;
                // The spot spans z 28.8 to 31.2 around z 30. With the car at z 29, its back marker
                // spans 27.9 to 28.1 and lies outside; at z 30, both markers, at 29 and 31, lie
                // inside.
                area.size = new Vector3(1, 1, 2.4f);
                p.transform.position = new Vector3(10, 0, 30);
            });
        });
        Engine.Step(Frame);
        return spot;
    }

    [Fact]
    public void Parking_after_every_marker_fills_the_bar_and_two_seconds_inside_win_the_level()
    {
        CarPrefab();
        ParkingTrigger spot = ParkingLevel("Level04");
        GameObject car = Car();
        Drive(car, 0, 5);
        Drive(car, 0, 10);
        Drive(car, 10, 29);
        // Half in after both path markers gives 25, and fully in gives 85.
        Assert.Equal(25, EnergyBar.ValuePassed);
        Drive(car, 10, 30);
        Assert.Equal(85, EnergyBar.ValuePassed);
        Engine.Run(2.4f);
        // Exactly one parking-complete sound is expected within 2.4 s of parking, and the LevelWin
        // load within 0.2 s more.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "One shot audio" && o.audio.clip == GameManager.gameManager._parkcomplete);
        Engine.Run(0.2f);
        Assert.Equal("LevelWin", Application.loadedLevelName);
        Assert.Equal(TimerControl.missionTimer, StaticVariables.levelTime);
        ParkingLevel("Level09");
        car = Car();
        Drive(car, 0, 5);
        Drive(car, 0, 10);
        // On Level09 the car goes straight into the spot with no partial step, and a win is still
        // expected within 2.6 s.
        Drive(car, 10, 30);
        Engine.Run(2.6f);
        Assert.Equal("LevelWin", Application.loadedLevelName);
    }

    [Fact]
    public void Parking_counts_nothing_before_every_marker_and_pulling_out_first_wins_nothing()
    {
        CarPrefab();
        ParkingTrigger spot = ParkingLevel("Level06");
        GameObject car = Car();
        Drive(car, 0, 5);
        // Only Marker1 has been passed, so entering the spot is expected to count nothing and
        // leave no BarSlider for GameObject.Find.
        Drive(car, 10, 30);
        Assert.Equal(0, EnergyBar.ValuePassed);
        Assert.Null(GameObject.Find("BarSlider"));
        Drive(car, 0, 10);
        Drive(car, 10, 30);
        Assert.Equal(85, EnergyBar.ValuePassed);
        Engine.Run(1);
        // Leaving the spot after one second, short of the two needed, resets the bar to 0 and
        // removes it; no win follows in the next 3 s.
        Drive(car, 10, 50);
        Assert.Equal(0, EnergyBar.ValuePassed);
        Assert.Null(GameObject.Find("BarSlider"));
        Engine.Run(3);
        Assert.Equal("Level06", Application.loadedLevelName);
    }

    [Fact]
    public void Pausing_freezes_the_car_and_unpausing_frees_it()
    {
        CarPrefab();
        Level("Level07");
        Engine.Step(Frame);
        GameObject pause = new GameObject("PauseWindow");
        Car().rigidbody.velocity = new Vector3(0, 0, 7);
        // Pausing takes both the static flag and the StopPauseCar call; the same call with the
        // flag cleared unpauses, and the car then leaves the origin at its velocity of 7.
        StaticVariables.gamePaused = true;
        CarUserControl.carKinematicStop.StopPauseCar(GameObject.Find("PlayAreaControls"), pause);
        Engine.Run(1);
        Assert.Equal(Vector3.zero, Car().transform.position);
        StaticVariables.gamePaused = false;
        CarUserControl.carKinematicStop.StopPauseCar(GameObject.Find("PlayAreaControls"), pause);
        Engine.Run(1);
        Assert.True(Car().transform.position.z > 1);
    }
}
