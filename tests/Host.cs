using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part in every test, as the engine and a scene would do it: a fresh world with the
/// game's statics as they start, scene objects built inactive, wired and activated, frames
/// stepped, and mouse, touch and key input given.
/// </summary>
public abstract class Host
{
    protected const float Frame = 1f / 60;

    static readonly List<KeyValuePair<FieldInfo, object>> initial = new[] { typeof(GameManager).Assembly, typeof(iTween).Assembly }
        .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

    protected Host() { Fresh(); }

    /// <summary>A new world; the loading scene is built whenever it loads.</summary>
    protected static void Fresh()
    {
        foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, field.Value);
        Engine.Reset();
        OnScene("LoadingGame", () => Make<LoadingGame>("LoadingGame"));
    }

    protected static void OnScene(string scene, Action build)
    {
        Engine.SceneLoaded += name => { if (name == scene) build(); };
    }

    protected static void Load(string scene, Action build)
    {
        OnScene(scene, build);
        Application.LoadLevel(scene);
        Engine.Step(Frame);
    }

    /// <summary>The splash as the game starts, run until its next level has loaded; the ads object stays.</summary>
    protected static PromiseAdsManager Boot()
    {
        PromiseAdsManager ads = Make<PromiseAdsManager>("PromiseAdsManager");
        Engine.Run(AdIDs.NextLevelLoadTime + 0.2f);
        return ads;
    }

    protected static T Make<T>(string name, Action<T> set = null) where T : Component { return Add(new GameObject(name), set); }

    protected static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Wire(c);
        if (set != null) set(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>Each unset public field that names a scene object or asset gets a new one named after the field.</summary>
    static void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            if (f.GetValue(c) != null) continue;
            if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (t == typeof(GUITexture)) f.SetValue(c, Gui(f.Name, 0, 0));
            else if (t == typeof(GUIText)) f.SetValue(c, new GameObject(f.Name).AddComponent<GUIText>());
            else if (t == typeof(Transform)) f.SetValue(c, new GameObject(f.Name).transform);
            else if (t == typeof(Rigidbody)) f.SetValue(c, new GameObject(f.Name).AddComponent<Rigidbody>());
            else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, new Texture2D(64, 64));
            else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip());
        }
    }

    /// <summary>The player's car prefab as Resources holds it: body, front and back markers, wheels on the ground.</summary>
    protected static GameObject CarPrefab()
    {
        GameObject car = new GameObject("1_Car") { tag = "Player" };
        Resources.Add("1_Car", car);
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        foreach (Type t in new[] { typeof(CarUserControl), typeof(Crash), typeof(Path_Follow), typeof(CarSelfRighting) }) car.AddComponent(t);
        foreach (string marker in new[] { "CarFront", "CarBack" }) Part(car, marker, new Vector3(0, 0, marker == "CarFront" ? 1 : -1));
        Part(car, "Wheels", new Vector3(0, -0.5f, 0)).AddComponent<GroundedCar>();
        return car;
    }

    /// <summary>A part of a prefab: a small trigger box at that local point.</summary>
    protected static GameObject Part(GameObject parent, string name, Vector3 at)
    {
        BoxCollider box = Box(name, Vector3.zero, "Untagged", true);
        box.transform.parent = parent.transform;
        box.transform.localPosition = at;
        box.size = new Vector3(0.8f, 0.2f, 0.2f);
        return box.gameObject;
    }

    /// <summary>A level as its scene holds it, loaded after the splash; more adds the level's own pieces.</summary>
    protected static GameManager Level(string name, Action more = null)
    {
        GameManager manager = null;
        Boot();
        Load(name, () =>
        {
            GameObject controls = new GameObject("PlayAreaControls");
            foreach (string pedal in new[] { "Acceleration", "Brake", "Acceleration_Pressed", "Brake_Pressed" })
                Gui(pedal, pedal.StartsWith("Brake") ? 0.7f : 0.85f, 0.1f).transform.parent = controls.transform;
            Add<steerworking>(Gui("SteeringWheel", 0.05f, 0.1f).gameObject);
            Add<changetexture>(Gui("GearLever", 0.55f, 0.1f).gameObject);
            foreach (string place in new[] { "StartPosition", "Explosion", "Fire (Complex)" }) new GameObject(place);
            Gui("PenaltyTime", 0.4f, 0.8f);
            Gui("HelpPopUp", 0.3f, 0.3f);
            Box("Road", new Vector3(0, -1, 0)).size = new Vector3(100, 1, 100);
            Box("Cone", new Vector3(0, 0, 20), "obstacle").transform.parent = new GameObject("VLC").transform;
            Add<DamageDisplay>(Gui("Damage", 0.9f, 0.9f).gameObject);
            Make<TimerControl>("Timer");
            if (more != null) more();
            manager = Make<GameManager>("GameManager");
        });
        Engine.Step(Frame);
        return manager;
    }

    protected static GUITexture Gui(string name, float x, float y)
    {
        GUITexture t = new GameObject(name).AddComponent<GUITexture>();
        t.texture = new Texture2D(100, 50);
        t.pixelInset = new Rect(0, 0, 100, 50);
        t.transform.position = new Vector3(x, y, 0);
        return t;
    }

    protected static BoxCollider Box(string name, Vector3 at, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>The main camera, orthographic, looking along z from the point, with its GUI layer.</summary>
    protected static Camera MainCamera(Vector3 at)
    {
        GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
        go.transform.position = at;
        go.AddComponent<GUILayer>();
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        return cam;
    }

    /// <summary>Where a world point shows on the main camera's screen.</summary>
    protected static Vector3 OnScreen(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        return new Vector3(((p.x - c.x) / (cam.orthographicSize * cam.aspect) + 1) / 2 * Screen.width,
            ((p.y - c.y) / cam.orthographicSize + 1) / 2 * Screen.height);
    }

    protected static void Click(Vector3 screen)
    {
        Input.mousePosition = screen;
        Input.SetMouseButton(0, true);
        Engine.Step(Frame);
        Input.SetMouseButton(0, false);
        Engine.Step(Frame);
    }

    protected static void Click(GUITexture button) { Click(Middle(button)); }

    protected static Vector2 Middle(GUITexture t)
    {
        Rect r = t.GetScreenRect();
        return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
    }

    /// <summary>One finger on a GUI element; no finger when on is null.</summary>
    protected static void Finger(GUITexture on, TouchPhase phase, float dx = 0, float dy = 0)
    {
        Input.touches = on == null ? new Touch[0] : new[] { new Touch { phase = phase, position = Middle(on), deltaPosition = new Vector2(dx, dy) } };
    }

    /// <summary>What is logged as an error while the action runs.</summary>
    protected static string ErrorsDuring(Action action)
    {
        TextWriter log = Console.Error;
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        try { action(); } finally { Console.SetError(log); }
        return errors.ToString();
    }

    /// <summary>A game config as the ad server sends it; st is the state list, more holds extra nodes.</summary>
    protected static byte[] Config(string st, string more = "", string gameAttributes = "")
    {
        return Encoding.UTF8.GetBytes("<gameconfigs><g1 st=\"" + st + "\" lcDelay=\"1.5\" lfDelay=\"2.5\" cbappid=\"served-app\"" +
            " cbsecret=\"served-secret\" admobid=\"served-unit\" " + gameAttributes + "/><publisher name=\"Served+Studio\"/>" +
            "<MoreGames url=\"com.example.other\" need=\"false\"/><mg1 linkto=\"p\" exitlinkto=\"pe\"/><mg2 linkto=\"l\" exitlinkto=\"le\"/>" +
            more + "</gameconfigs>");
    }

    /// <summary>The header of a PNG picture of that size, all that the engine reads of one.</summary>
    protected static byte[] Png(int width, int height)
    {
        byte[] b = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0 };
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(width)).CopyTo(b, 16);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(height)).CopyTo(b, 20);
        return b;
    }
}

/// <summary>Answers the game's fetches on 127.0.0.1 with the files named by path; any other path answers 404.</summary>
public sealed class Served : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
    public readonly string Root;

    public Served()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Root);
        listener.Start();
        Task.Run(() =>
        {
            for (HttpListenerContext call; (call = Next()) != null; call.Response.Close())
            {
                byte[] body;
                Files.TryGetValue(call.Request.Url.AbsolutePath.TrimStart('/'), out body);
                call.Response.StatusCode = body == null ? 404 : 200;
                if (body != null) call.Response.OutputStream.Write(body, 0, body.Length);
            }
        });
    }

    HttpListenerContext Next()
    {
        try { return listener.GetContext(); }
        catch (Exception) { return null; }
    }

    public void Dispose() { listener.Close(); }
}
