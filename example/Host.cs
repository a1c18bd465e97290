// The example host: it does the Unity engine's part that no script holds. It builds in code the
// scenes that the scripts expect, as the editor would, and drives them from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game's scripts without the editor. Main starts in the Loading scene and answers each
/// typed line through Do. Do's commands either set the static inputs the scripts read (Controller,
/// Player, Input, Screen) or copy templates into the scene. Load empties the engine and the
/// template table, then runs one of three builders; these make scene objects with Add, Script and
/// Gui and turn templates aside with Prefab, so Find cannot see them but spawn and bike can copy
/// them. Host advances time only in Wait, in whole frames of Step seconds, and a LoadLevel call
/// made during a frame is carried out there once that frame has emptied the scene.
/// </summary>
public static class Host
{
    /// <summary>
    /// Seconds per frame: Wait runs Math.Round(seconds / Step) frames, so wait 0.1 runs 5 frames
    /// and wait 3.1 runs 155.
    /// </summary>
    public const float Step = 0.02f;
    public static string scene;
    /// <summary>
    /// Templates of the current scene, keyed by object name; a later Prefab of the same name
    /// replaces the entry. They are outside Engine.objects, so they get no Start, Update or OnGUI.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Do checks a name here before calling Load, which indexes the table directly.
    /// </summary>
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["Loading"] = Loading, ["MainMenu"] = MainMenu, ["Level"] = Level,
    };

    public static void Main()
    {
        Load("Loading");
        Console.WriteLine("scene Loading; commands: wait S, load NAME, bike N, accelerate, brake, release, tilt X, "
            + "send OBJECT MESSAGE, spawn PREFAB, portrait, landscape, show");
        // Reads until end of input and prints one reply per line; a blank line gives an empty
        // reply.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Do(line));
    }

    /// <summary>
    /// Engine.Clear drops every scene object and coroutine first, so each builder starts from an
    /// empty scene; levelToLoad is reset so that Wait does not build the same scene again.
    /// </summary>
    public static void Load(string name)
    {
        Engine.Clear();
        Application.levelToLoad = null;
        prefabs.Clear();
        scene = name;
        scenes[name]();
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
        {
            Engine.Frame(Step);
            // A requested level has already emptied the scene at the end of Engine.Frame, so the
            // new scene is built before the next frame, and the remaining frames run in it.
            if (Application.levelToLoad != null)
                Load(Application.levelToLoad);
        }
    }

    public static string Do(string line)
    {
        // Runs of spaces count as one separator. A missing argument throws
        // IndexOutOfRangeException and an unparsable number throws FormatException; the catch
        // below turns both into a reply.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return "";
                case "wait":
                    // With the invariant culture the decimal separator is a dot whatever the
                    // machine's locale.
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return $"waited {words[1]} s; scene {scene}";
                case "load":
                    if (!scenes.ContainsKey(words[1]))
                        return "no scene " + words[1];
                    Load(words[1]);
                    return "loaded " + words[1];
                case "bike":
                    if (!prefabs.TryGetValue("Moto_Selection_" + words[1], out var preview))
                        return $"no bike {words[1]} in scene {scene}";
                    // Set before the preview is copied; the copy's scripts first run in the next
                    // frame, with the new number already in place.
                    Controller.Player = int.Parse(words[1]);
                    Object.Instantiate(preview);
                    return "picked bike " + words[1];
                case "accelerate":
                case "brake":
                case "release":
                    // accelerate gives (true, false), brake gives (false, true) and release clears
                    // both, so these commands never hold both pedals down.
                    Player.accelerating = words[0] == "accelerate";
                    Player.braking = words[0] == "brake";
                    return $"accelerating {Player.accelerating}, braking {Player.braking}";
                case "tilt":
                    // Only x is set; y and z of the tilt stay 0.
                    Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0);
                    return "tilt " + words[1];
                case "send":
                    var target = GameObject.Find(words[1]);
                    if (target == null)
                        return "no object " + words[1];
                    // Runs within this command, not in a frame; a missing receiver throws
                    // MissingMethodException, which the catch below handles.
                    target.SendMessage(words[2]);
                    return $"sent {words[2]} to {words[1]}";
                case "spawn":
                    if (!prefabs.TryGetValue(words[1], out var prefab))
                        return $"no prefab {words[1]} in scene {scene}";
                    Object.Instantiate(prefab);
                    return "spawned " + words[1];
                case "portrait":
                case "landscape":
                    bool portrait = words[0] == "portrait";
                    Screen.orientation = portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
                    (Screen.width, Screen.height) = portrait ? (720, 1280) : (1280, 720);
                    return $"{words[0]}, {Screen.width} x {Screen.height}";
                case "show":
                    return Show();
                default:
                    return "unknown command " + words[0];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is MissingMethodException)
        {
            return $"{line}: {e.Message}";
        }
    }

    static string Show()
    {
        var lines = new List<string> { "scene " + scene + ", screen:" };
        // GUI.drawn is emptied at the start of each frame, so this lists what the last frame drew.
        lines.AddRange(GUI.drawn.Select(d => $"  \"{d.text}\" at {d.rect}"));
        // Controller's public fields are all static, so GetValue(null) reads them; numbers get at
        // most two decimals.
        lines.Add(string.Join(" ", typeof(Controller).GetFields().Select(f => $"{f.Name}={f.GetValue(null):0.##}"))
            + $" Timer.time={Timer.time} accelerating={Player.accelerating} braking={Player.braking}");
        var player = GameObject.Find("Player");
        if (player != null)
            lines.Add($"Player at {player.transform.position} turned {player.transform.eulerAngles}, camera fov "
                + $"{player.GetComponent<Player>().cameraObject.fieldOfView:0.#}, engine {(player.audio.isPlaying ? "on" : "off")} "
                + $"pitch {player.audio.pitch:0.##}, sounds: {player.audio.played}");
        // Nothing in Host uses this name; a level script gives it to the spawned bike, and until
        // then this line is left out.
        var bike = GameObject.Find("Player_Object");
        if (bike != null)
            lines.Add($"Player_Object lean {bike.GetComponent<Player_Object>().body.transform.eulerAngles.x}, animation "
                + $"{bike.GetComponent<Animation>().playing}, brake light {(GameObject.Find("Brake_Light").GetComponent<Renderer>().enabled ? "on" : "off")}, "
                + $"sounds: {bike.audio.played}");
        // Engine.objects keeps creation order for objects made since the last Load.
        lines.Add("objects: " + string.Join(", ", Engine.objects.Select(o => o.name)));
        return string.Join("\n", lines);
    }

    // A scene object, or a part of its parent.
    static GameObject Add(string name, GameObject parent = null)
    {
        // The constructor registers the object in Engine.objects; parenting afterwards keeps the
        // world position, which is the origin for a new object.
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// TakeOut removes the object and its children from the scene. Components added to the returned
    /// object afterwards still belong to the template, as with SkidMark and Message_Go.
    /// </summary>
    static GameObject Prefab(GameObject gameObject)
    {
        Engine.TakeOut(gameObject);
        return prefabs[gameObject.name] = gameObject;
    }

    // A prefab with no script of the game's: blank art.
    static GameObject Prefab(string name) => Prefab(Add(name));

    static T Script<T>(string name, GameObject parent = null) where T : MonoBehaviour, new() => Add(name, parent).AddComponent<T>();

    /// <summary>
    /// Only the name is used: PlayOneShot records it in AudioSource.played.
    /// </summary>
    static AudioClip Sound(string name) => new AudioClip { name = name };

    // A GUI script placed as the inspector would: row by row down the left in landscape, across the top in portrait.
    static T Gui<T>(string name, int row, GameObject parent = null) where T : MonoBehaviour, new()
    {
        // GetField gives null when T lacks one of these eight public fields, and the SetValue call
        // then throws, so each GUI script must declare all of them.
        var script = Script<T>(name, parent);
        var place = new Dictionary<string, float>
        {
            ["xPositionLandScape"] = 40, ["yPositionLandScape"] = 40 + 120 * row, ["xSizeLandScape"] = 600, ["ySizeLandScape"] = 100,
            ["xPositionPortrait"] = 40 + 300 * row, ["yPositionPortrait"] = 40, ["xSizePortrait"] = 280, ["ySizePortrait"] = 100,
        };
        foreach (var field in place)
            typeof(T).GetField(field.Key).SetValue(script, field.Value);
        return script;
    }

    static void Loading()
    {
        Script<Loading_Home>("Loading_Home").showAds = Prefab("Ads");
    }

    static void MainMenu()
    {
        Add("Player_Object_Holder");
        // Previews 1 to 8 exist only as templates, so bike N succeeds only for those numbers; the
        // holder starts empty.
        for (int bike = 1; bike <= 8; bike++)
            Prefab(Add("Moto_Selection_" + bike)).AddComponent<Player_Moto_Selection>();
    }

    // The level's own data, and every prefab, clip and camera that its scripts use.
    static void Level()
    {
        // Controller.Player is not set here, so a level uses whichever bike was last picked.
        Controller.level = 1;
        Controller.time = 60;
        Controller.lanes = 4;
        // One template each, shared by all eight bikes; scoreTable also goes to Level_Info and
        // Criminal_Counter.
        var scoreTable = Prefab("ScoreTable");
        var crashEffect = Prefab("CrashEffect");
        var skidMark = Prefab("SkidMark");
        skidMark.AddComponent<SkidMark>();

        var player = Add("Player");
        player.AddComponent<AudioSource>();
        var script = player.AddComponent<Player>();
        script.cameraObject = Add("Camera", player).AddComponent<Camera>();
        script.scoreAudio = Sound("score");
        script.yeah = Sound("yeah");
        script.timeAudio = Sound("time");
        script.overTakeSound = Sound("overtake");
        script.starEffect = Prefab("StarEffect");
        script.message_Score_S = Prefab("Message_Score_S");
        script.message_Score_G = Prefab("Message_Score_G");
        script.message_Time_Add = Prefab("Message_Time_Add");
        script.magnetGUI = Prefab("MagnetGUI");
        // Element 0 is Moto_1 and element 7 is Moto_8. Each bike becomes a template together with
        // its children. A copy gets its own Body, because Instantiate remaps fields that point
        // inside the copied object.
        Script<Player_Emitter>("Player_Emitter", player).player = Enumerable.Range(1, 8).Select(number =>
        {
            var bike = Add("Moto_" + number);
            bike.AddComponent<AudioSource>();
            bike.AddComponent<Animation>().clip = new AnimationClip { name = "Ride" };
            var bikeScript = bike.AddComponent<Player_Object>();
            bikeScript.playerFall = new AnimationClip { name = "Fall" };
            bikeScript.crashSound = Sound("crash");
            bikeScript.crashEffect = crashEffect;
            bikeScript.scoreTable = scoreTable;
            bikeScript.body = Add("Body", bike);
            Add("Brake_Light", bike).AddComponent<Renderer>().gameObject.AddComponent<Brake_Light>();
            Script<SkidEmitter>("SkidEmitter", bike).skidMark = skidMark;
            Script<PlayerShadow>("PlayerShadow", bike);
            Script<LockAngles>("LockAngles", bike);
            return Prefab(bike);
        }).ToArray();

        // Rows 0 to 5 stack the HUD down the left in landscape and across the top in portrait.
        Gui<GamePlay_Info_Score>("GamePlay_Info_Score", 0);
        Gui<GamePlay_Info_Times>("GamePlay_Info_Times", 1);
        Gui<GamePlay_Info_Criminals>("GamePlay_Info_Criminals", 2);
        Gui<GamePlay_Info_Distance>("GamePlay_Info_Distance", 3);
        Gui<GamePlay_Info_HighSpeed>("GamePlay_Info_HighSpeed", 4);
        Gui<Level_Info>("Level_Info", 5).scoreTable = scoreTable;

        // The four intro scripts are children of this object, so destroying it removes them all.
        var intro = Add("LevelShow_Info");
        Gui<LevelShow_Info_Background>("LevelShow_Info_Background", 2, intro).text = "Level, time, criminals";
        Gui<LevelShow_Info_Level>("LevelShow_Info_Level", 3, intro);
        Gui<LevelShow_Info_Time>("LevelShow_Info_Time", 4, intro);
        Gui<LevelShow_Info_Criminals>("LevelShow_Info_Criminals", 5, intro);

        // Message_Go stays a template; Message_Ready is in the scene and holds it.
        var go = Prefab("Message_Go");
        go.AddComponent<Message_Go>();
        Script<Message_Ready>("Message_Ready").message_Go = go;

        // Built with its child MissionComplete, then turned into a template as a whole below, so
        // the message only ever shows as a copy.
        var missionComplete = Add("Mission Complete");
        Gui<MissionComplete>("MissionComplete", 3, missionComplete).text = "Mission Complete";
        var counter = Script<Criminal_Counter>("Criminal_Counter");
        counter.criminals = 3;
        counter.message_Complete = Prefab(missionComplete);
        counter.scoreTable = scoreTable;

        // These two are reached only through the spawn command.
        Prefab("Ready").AddComponent<Ready>();
        Prefab("Yeah_1000_Ok").AddComponent<Yeah_1000_Ok>();
    }
}
