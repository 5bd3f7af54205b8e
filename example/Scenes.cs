/*
 * Builds every scene in code and ties each one to a build index. Register fills Engine.scenes, and
 * Engine runs the matching builder when that index loads, before any script wakes. Each builder
 * creates objects under the names the scripts look up and sets which objects start inactive and
 * which components start disabled. It then calls Wire on the scripts that have inspector fields;
 * this comes after the named objects exist, because Wire finds them with Find. Find searches
 * Engine.objects directly, so it sees inactive objects as well.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The build's scenes, made in code as the editor would have saved them: objects named as the
/// scripts look them up, public fields wired as the inspector would, and the states a level starts in.
/// </summary>
public static class Scenes
{
    /// <summary>Inspector fields that name one object under another name; arrays take NAME1 to NAME5.</summary>
    static readonly Dictionary<string, string> sameObject = new Dictionary<string, string>
    {
        ["missions"] = "mission", ["breakpad"] = "brake", ["gearpad"] = "gear", ["racepad"] = "race",
        ["lives"] = "life", ["levels"] = "level",
    };

    public static void Register()
    {
        // Indices 0 and 1 both build the menu and index 2 is level selection, so Level k sits at
        // index k + 2; Level3, for instance, is index 5. TimeController indexes
        // timeToCompleteLevels by Application.loadedLevel, so that array follows these build
        // indices.
        Engine.scenes[0] = ("Main", Menu);
        Engine.scenes[1] = ("Menu", Menu);
        Engine.scenes[2] = ("LevelSelection", LevelSelect);
        for (int level = 1; level <= 5; level++)
            Engine.scenes[level + 2] = ("Level" + level, Level);
    }

    static void Menu()
    {
        Camera();
        new GameObject("MainButtons").AddComponent<MainButtons>();
    }

    static void LevelSelect()
    {
        Camera().AddComponent<Mybutton>();
        var selection = new GameObject("LevelSelection");
        selection.AddComponent<AudioSource>();
        for (int level = 1; level <= 5; level++)
        {
            // Locked until LevelSelection opens it: no collider, the lock sprite shown.
            var button = Button("level" + level, 100 * level + 100, 240);
            // Physics.Raycast skips disabled colliders, so a click on a locked level hits nothing.
            button.GetComponent<BoxCollider>().enabled = false;
            button.AddComponent<SpriteRenderer>();
        }
        Button("backBtn", 60, 60);
        Button("playB", 740, 60);
        new GameObject("miss_statement");
        new GameObject("loading").SetActive(false);
        // Wire runs last so that every object its fields name already exists; otherwise Find would
        // return null.
        Wire(selection.AddComponent<LevelSelection>());
    }

    static void Level()
    {
        // The timer sits on the camera and gets its dialogs at the end of the builder. Start first
        // runs in the next frame, by which time that reference is set.
        var timer = Camera().AddComponent<TimeController>();
        var dialogs = new GameObject("dialogs");
        dialogs.AddComponent<AudioSource>();
        // These HUD objects start active.
        foreach (var name in new[] { "time", "pause", "brake", "gear", "race", "life1", "life2", "life3", "life4", "life5" })
            new GameObject(name);
        // These dialogs, effects and countdown objects start inactive, so their scripts do not run
        // until something activates them.
        foreach (var name in new[] { "mission", "success", "failed", "timesup", "gameover", "paused", "loading",
                                     "rain", "rain_sprite", "stop_sprite", "five", "four", "three", "two", "one", "go" })
            new GameObject(name).SetActive(false);

        var van = new GameObject("van");
        van.AddComponent<AudioSource>();
        van.AddComponent<Rigidbody>();
        van.AddComponent<CarController>();
        van.AddComponent<Rotation>();
        for (int i = 1; i <= 4; i++)
            Child("tyre" + i, van, new Vector3(i % 2 * 2 - 1, 0, i > 2 ? -2 : 2)).AddComponent<tyrerotate>();

        // The stops: only Parking's collider and TargetPod are enabled; TargetPodN points at ParkingN.
        var arrow = new GameObject("arrow");
        // pods[i] is TargetPod{i}, with i = 0 being the base class. All eight sit on the one arrow
        // object.
        var pods = new TargetPod[] { arrow.AddComponent<TargetPod>(), arrow.AddComponent<TargetPod1>(), arrow.AddComponent<TargetPod2>(),
            arrow.AddComponent<TargetPod3>(), arrow.AddComponent<TargetPod4>(), arrow.AddComponent<TargetPod5>(),
            arrow.AddComponent<TargetPod6>(), arrow.AddComponent<TargetPod7>() };
        for (int i = 0; i < pods.Length; i++)
        {
            // Stop 0 has no suffix. Stop 3, for example, is Parking3 at (90, 0, 240), with
            // parkingRef3 at (94, 1, 240).
            var suffix = i == 0 ? "" : i.ToString();
            var parking = Trigger("Parking" + suffix, new Vector3(30 * i, 0, 60 + 60 * i));
            parking.GetComponent<BoxCollider>().enabled = i == 0;
            new GameObject("parkingRef" + suffix).transform.position = new Vector3(30 * i + 4, 1, 60 + 60 * i);
            pods[i].target = parking.transform;
            pods[i].enabled = i == 0;
        }
        Trigger("signal", new Vector3(0, 0, 30)).tag = "mud";
        Trigger("TR", new Vector3(0, 0, 45));

        // Each figure starts inactive with both components disabled. Engine only runs enabled
        // scripts on active objects, so a figure stays still until both the object and movemwnt
        // are switched on.
        foreach (var name in new[] { "sb", "sg", "sg1", "sb1", "sb2", "sg2", "s1", "s2", "s3", "s4", "s5", "s6" })
        {
            var figure = new GameObject(name);
            figure.AddComponent<Animation>().enabled = false;
            figure.AddComponent<movemwnt>().enabled = false;
            figure.SetActive(false);
        }
        foreach (var name in new[] { "traffic", "something", "traffic1", "traffic2", "traffic3" })
        {
            var car = new GameObject(name);
            // Only names without a digit, traffic and something, get an Animation; the numbered
            // cars get only CharterScript.
            if (!name.Any(char.IsDigit)) car.AddComponent<Animation>().enabled = false;
            car.AddComponent<CharterScript>().enabled = false;
        }

        var path = new GameObject("path");
        path.AddComponent<PathShow>();
        // The path points are at z = 20 i², giving (10, 0, 20), (20, 0, 80), (30, 0, 180) and (40,
        // 0, 320).
        for (int i = 1; i <= 4; i++)
            Child("point" + i, path, new Vector3(10 * i, 0, 20 * i * i));

        Wire(dialogs.AddComponent<GameDialogs>());
        Wire(new GameObject("HUD").AddComponent<spritRender>());
        Wire(van.AddComponent<targetDetection>());
        timer.dialogs = dialogs.GetComponent<GameDialogs>();
    }

    static GameObject Camera()
    {
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<UnityEngine.Camera>();
        return camera;
    }

    /// <summary>A screen button: world x, y are screen pixels.</summary>
    static GameObject Button(string name, float x, float y)
    {
        // With an 80 by 80 scale, the Raycast box spans 40 pixels either side of the centre.
        // playB, for example, is hit for x 700 to 780 and y 20 to 100.
        var button = Trigger(name, new Vector3(x, y, 0));
        button.transform.localScale = new Vector3(80, 80, 1);
        return button;
    }

    static GameObject Trigger(string name, Vector3 position)
    {
        var trigger = new GameObject(name);
        trigger.transform.position = position;
        trigger.AddComponent<BoxCollider>();
        return trigger;
    }

    static GameObject Child(string name, GameObject parent, Vector3 position)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = position;
        return child;
    }

    /// <summary>An object of the loaded scene by name, inactive ones too.</summary>
    public static GameObject Find(string name)
    {
        // When two objects share a name, the one created first is returned.
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>As the inspector would: a GameObject field gets the object of its name, clips are named
    /// after their field, an AudioSource field gets the script's own.</summary>
    static void Wire(MonoBehaviour script)
    {
        // DeclaredOnly leaves inherited fields alone. Fields of any other type keep the values
        // they already have.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            var name = sameObject.TryGetValue(field.Name, out var other) ? other : field.Name;
            // A GameObject[] field always gets exactly five entries, with null for any name that
            // does not exist.
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Find(name));
            else if (field.FieldType == typeof(GameObject[]))
                field.SetValue(script, Enumerable.Range(1, 5).Select(i => Find(name + i)).ToArray());
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(AudioSource))
                field.SetValue(script, script.GetComponent<AudioSource>());
        }
    }
}
