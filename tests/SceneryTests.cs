/*
 * Tests for camera, scenery and menu-effect components, each built in the scene that holds it by a
 * Load or Level callback. A kinematic "Player" car is teleported into trigger boxes by MoveTo,
 * which steps one frame each time so that the triggers fire before the assertions. Plain
 * GameObjects such as the rig, pivot and CCTV camera are never handed to a component, so the
 * assertions on them show the components reach them on their own. Serialized fills private fields
 * by reflection where no public one exists.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Cameras, scenery pieces and menu effects, each in the scene that holds it.</summary>
public class SceneryTests : Host
{
    /// <summary>A car the player drives, moved by hand into each trigger.</summary>
    static GameObject PlayerCar()
    {
        // The car starts at z -50, behind every trigger placed between z 10 and z 80.
        GameObject car = Box("Car", new Vector3(0, 0, -50), "Player").gameObject;
        // Kinematic, so physics never moves it; only MoveTo changes its position.
        car.AddComponent<Rigidbody>().isKinematic = true;
        return car;
    }

    static void MoveTo(GameObject car, float x, float z)
    {
        car.transform.position = new Vector3(x, 0, z);
        // One frame lets trigger callbacks run before the caller asserts.
        Engine.Step(Frame);
    }

    /// <summary>Sets a private field the scene serializes.</summary>
    static void Serialized(object c, string field, object value)
    {
        // Instance with NonPublic finds only fields declared on the object's own type; a missing
        // name makes GetField return null, and SetValue then throws.
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
    }

    [Fact]
    public void Cameras_follow_shift_the_pivot_and_go_cinematic_between_lift_and_landing()
    {
        GameObject car = null, pivot = null, rig = null, cctv = null;
        CameraCarFollow follow = null;
        Load("Level13", () =>
        {
            car = PlayerCar();
            pivot = new GameObject("Pivot");
            rig = new GameObject("Car Camera Rig");
            pivot.transform.parent = rig.transform;
            cctv = new GameObject("CCTV Camera");
            new GameObject("2_CamPosi").transform.position = new Vector3(7, 7, 7);
            Make<CameraCinematic>("Cinema");
            follow = Make<CameraCarFollow>("FollowCam", f => f.target = car.transform);
            Add<CamTrigIn>(Box("ShiftIn", new Vector3(0, 0, 10), "Untagged", true).gameObject);
            Add<CameraTrigOut>(Box("ShiftOut", new Vector3(0, 0, 20), "Untagged", true).gameObject);
            Add<CarLift>(Box("Lift", new Vector3(0, 0, 30), "Untagged", true).gameObject);
            Add<CarLand>(Box("Land", new Vector3(0, 0, 40), "Untagged", true).gameObject);
        });
        Engine.Run(0.9f);
        // After 0.9 seconds the follow camera is within one unit of (0, 3, -53), 3 above and 3
        // behind the car at z -50.
        Assert.True(Vector3.Distance(follow.transform.position, new Vector3(0, 3, -53)) < 1);
        Engine.Run(2);
        // Two seconds later distance and height have grown past 3.5 and 3.2.
        Assert.True(follow.distance > 3.5f && follow.height > 3.2f);
        MoveTo(car, 0, 10);
        Engine.Run(1);
        // The pivot height after ShiftIn is kept so that ShiftOut can be shown to bring it below
        // half of that value.
        float shifted = pivot.transform.localPosition.y;
        Assert.True(shifted > 1);
        MoveTo(car, 0, 20);
        Engine.Run(3);
        Assert.True(pivot.transform.localPosition.y < shifted / 2);
        MoveTo(car, 0, 30);
        // The lift switches to the CCTV camera, turns the rig off and slows time to 0.3; the
        // landing reverses all three.
        Assert.True(cctv.activeSelf && !rig.activeSelf && Time.timeScale == 0.3f);
        MoveTo(car, 0, 40);
        Assert.True(!cctv.activeSelf && rig.activeSelf && Time.timeScale == 1);
        // The CCTV camera has been moved to the "2_CamPosi" marker at (7, 7, 7).
        Assert.Equal(new Vector3(7, 7, 7), cctv.transform.position);
        // Keys C and V switch cinematic mode by hand; C is released before its check, V only
        // after.
        Input.SetKey(KeyCode.C, true);
        Engine.Step(Frame);
        Input.SetKey(KeyCode.C, false);
        Assert.True(cctv.activeSelf && Time.timeScale == 0.3f);
        Input.SetKey(KeyCode.V, true);
        Engine.Step(Frame);
        Assert.True(rig.activeSelf && Time.timeScale == 1);
        Input.SetKey(KeyCode.V, false);
        // Level14 has no pivot, follow camera or position marker, yet lift and landing still end
        // with the rig on and time at normal speed.
        Load("Level14", () =>
        {
            car = PlayerCar();
            rig = new GameObject("Car Camera Rig");
            cctv = new GameObject("CCTV Camera");
            Make<CameraCinematic>("Cinema");
            Add<CarLift>(Box("Lift", new Vector3(0, 0, 30), "Untagged", true).gameObject);
            Add<CarLand>(Box("Land", new Vector3(0, 0, 40), "Untagged", true).gameObject);
        });
        MoveTo(car, 0, 30);
        MoveTo(car, 0, 40);
        Assert.True(!cctv.activeSelf && rig.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void Scenery_moves_cranes_breaks_glass_warns_smokes_shades_stops_the_ai_car_its_particles_and_fades_skids()
    {
        GameObject car = null, smoke = null, ai = null, trail = null;
        GameObject[] cranes = null, panes = null;
        Renderer shadow = null;
        GUITexture warning = null;
        ParticleEmitter sparks = null;
        Load("Level13", () =>
        {
            car = PlayerCar();
            // Each crane is tagged with its own name; after 59 frames they stand at x 5 and 15.
            cranes = new[] { "Crane", "CraneOpp" }.Select(n => Make<CraneShift>(n, c => c.tag = n).gameObject).ToArray();
            // Two panes tagged "Glass" at x 5, y 0 and 5; passing the gate at z 50 disables every
            // pane's renderer and collider.
            panes = Enumerable.Range(0, 2).Select(i => Box("Pane" + i, new Vector3(5, 5 * i, 50), "Glass")).Select(b => b.gameObject).ToArray();
            foreach (GameObject pane in panes) { pane.AddComponent<Renderer>(); pane.AddComponent<BreakGlass>(); }
            Add<CallBreakIt>(Box("GlassGate", new Vector3(0, 0, 50), "Untagged", true).gameObject);
            warning = Gui("Edge", 0.5f, 0.5f);
            Add<EdgePopUp>(Box("Edge", new Vector3(0, 0, 60), "Untagged", true).gameObject, e => e.edgePopUp = warning.gameObject);
            smoke = Add<TurnSmoke>(Box("Bend", new Vector3(0, 0, 70), "Untagged", true).gameObject).driftSmoke;
            shadow = new GameObject("Shadow").AddComponent<Renderer>();
            shadow.material.color = new Color(0, 0, 0, 0);
            Make<DropEffect>("Drop", d => { d.shadow = shadow.gameObject; d.delay = 0.5f; });
            // The AI car moves forward at 6 units per second from z 0, so it reaches the trigger
            // at z 5 in under a second and is made kinematic there.
            ai = Box("AiCar", new Vector3(50, 0, 0)).gameObject;
            ai.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
            ai.AddComponent<AiTrigger>();
            Box("StopTrigger", new Vector3(50, 0, 5), "Untagged", true);
            GameObject emitters = new GameObject("Sparks");
            foreach (string n in new[] { "Flash", "Trail" }) new GameObject(n).transform.parent = emitters.transform;
            // Only the second child, Trail, gets an emitter. It still emits after 59 frames and
            // has stopped after the four MoveTo frames, which straddle the one-second delay.
            sparks = emitters.transform.GetChild(1).gameObject.AddComponent<ParticleEmitter>();
            Add<ParticleStopper>(emitters, p => p._delay = 1);
            // persistTime 0.5 and fadeDuration 1: 1.2 seconds later the trail's alpha is mid-fade,
            // and after six more seconds the object is gone.
            trail = Add<SkidTrail>(new GameObject("Skid"), s => { Serialized(s, "persistTime", 0.5f); Serialized(s, "fadeDuration", 1f); }).gameObject;
            trail.AddComponent<Renderer>();
        });
        Engine.Run(59 * Frame);
        Assert.Equal((5f, 15f), (cranes[0].transform.position.x, cranes[1].transform.position.x));
        Assert.True(ai.rigidbody.isKinematic && sparks.emit);
        MoveTo(car, 0, 50);
        Assert.DoesNotContain(panes, p => p.renderer.enabled || p.GetComponent<Collider>().enabled);
        MoveTo(car, 0, 60);
        MoveTo(car, 0, 70);
        MoveTo(car, 0, 80);
        Assert.True(warning.gameObject.activeSelf && smoke.activeSelf && !sparks.emit);
        // The shadow starts fully transparent and fades in after the 0.5 second delay, passing 0.9
        // by the end.
        Assert.InRange(shadow.material.color.a, 0.2f, 0.9f);
        Engine.Run(1.2f);
        Assert.InRange(trail.renderer.material.color.a, 0.1f, 0.9f);
        Engine.Run(6);
        Assert.Null(GameObject.Find("Skid"));
        Assert.Equal(0, warning.color.a, 3);
        Assert.True(shadow.material.color.a > 0.9f);
    }

    [Fact]
    public void Menu_effects_play_the_level_music_drop_the_title_animate_move_and_spawn_on_click()
    {
        AudioManager music = null;
        CarTitileDrop title = null;
        GUITexture loading = null;
        // The two sprites use textures of different sizes, so each frame change is visible on the
        // loading texture.
        Sprite[] frames = { new Sprite { texture = new Texture2D(8, 8) }, new Sprite { texture = new Texture2D(9, 9) } };
        GameObject label = null, slider = null, model = null, effect = null;
        CarPrefab();
        Level("Level08", () =>
        {
            MainCamera(new Vector3(0, 0, -10));
            music = Make<AudioManager>("Music", a => a.gameObject.AddComponent<AudioSource>());
            title = Make<CarTitileDrop>("Title");
            loading = Gui("Loading", 0.5f, 0.5f);
            Make<GuiTextureAnimation>("Spinner", g => { g._target = loading.gameObject; g._loading = frames; });
            // An animation with no frames and no target has to run without failing alongside the
            // others.
            Make<GuiTextureAnimation>("Idle", g => g._loading = new Sprite[0]);
            label = Make<LabelMotion>("Label").gameObject;
            // It starts at x 5, but by the first check it has been moved one unit to x 4. After
            // the 0.5 second delay it slides back to 5 within its one-second time.
            slider = Make<MoveUIBase>("Slider", m => { m.xDir = m.left = true; m.delay = 0.5f; m.time = 1; m.transform.position = new Vector3(5, 0, 0); }).gameObject;
            model = Make<movecar>("Parade").car;
            // The button's effect is expected to be spawned at effectPos within 0.4 seconds of a
            // click on the box.
            effect = Add<Button>(Box("PlayButton", new Vector3(3, 3, 0)).gameObject, b => b.effectPos = new Vector3(1, 2, 3)).effectToPlay.gameObject;
        });
        Assert.Equal(4, slider.transform.position.x);
        Engine.Step(Frame);
        // The AudioManager plays GameManager's BackgroundSound clip, named "BGSOUND".
        Assert.True(music.audio.isPlaying && music.audio.clip == GameManager.gameManager.BackgroundSound && music.audio.clip.name == "BGSOUND");
        // The title drop is started through the static DropCarTitle and comes to rest at y
        // 29.01397 with its dust effect active.
        CarTitileDrop.DropCarTitle.CarTitleActive();
        Assert.Equal(frames[0].texture, loading.texture);
        Engine.Run(0.15f);
        Assert.Equal(frames[1].texture, loading.texture);
        Click(OnScreen(new Vector3(3, 3, 0)));
        Engine.Run(0.4f);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find(effect.name + "(Clone)").transform.position);
        Engine.Run(1.2f);
        Assert.Equal(29.01397f, title.transform.position.y, 3);
        Assert.True(title.DustEffect.activeSelf);
        Assert.Equal(5, slider.transform.position.x, 3);
        Assert.InRange(label.transform.position.y, 0.5f, 2);
        Engine.Run(1);
        Assert.InRange(label.GetComponent<LabelMotion>().pingPongY, 0.5f, 1.5f);
        Assert.InRange(model.transform.position.x, 0.1f, 0.3f);
    }
}
