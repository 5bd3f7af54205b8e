/*
 * Reads a script of commands from standard input and turns each one into engine input, then steps
 * the engine. Start registers the scenes, queues scene 0 and runs one frame, which builds the
 * scene and wakes its scripts. Run works in two passes around a single Engine.Frame. The first
 * pass sets Input fields, PlayerPrefs, the platform or a pending level. The second pass prints
 * what the frame left behind, so anything read there already reflects that frame, while the
 * one-frame Input fields have been cleared again.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's and the player's part. Loads scene 0, then runs one command a line
/// from standard input (see README.md); each runs at least one frame and prints what happened.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command prints its message and the loop moves on to the next line.
            // Failures include a missing word (IndexOutOfRangeException), an unparsable number and
            // an unknown enum name.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Everything after '#' is dropped, so "click playB # start" gives ["click", "playB"]. A
        // blank or comment-only line returns before any frame runs.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject target;
        switch (words[0])
        {
            case "scene": Application.LoadLevel(int.Parse(words[1])); break;
            case "platform": Application.platform = Enum.Parse<RuntimePlatform>(words[1]); break;
            case "pref":
                if (int.TryParse(words[2], out var number)) PlayerPrefs.SetInt(words[1], number);
                else PlayerPrefs.SetString(words[1], words[2]);
                break;
            case "click":
                // When the object is missing, Active has already printed a notice, and the command
                // returns without running a frame.
                if ((target = Active(words[1])) == null) return;
                // The press and the release land in two consecutive frames: mouseDown is set for
                // the frame below, and mouseUp is set after that frame has cleared Input, so it
                // falls in the closing frame. The object's world position is used as the pointer,
                // which works because Scenes places buttons at screen pixels.
                Input.mousePosition = target.transform.position;
                Input.mouseDown = true;
                Engine.Frame();
                Input.mouseUp = true;
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                // At most one of the three flags comes on, chosen by words[3]. Any other word
                // leaves all three false, which is a plain move with no button.
                Input.mouseDown = words[3] == "down";
                Input.mouseHeld = words[3] == "held";
                Input.mouseUp = words[3] == "up";
                break;
            case "touch":
                // Touches come in groups of four words: x, y, phase and fingerId, with the phase
                // parsed case-insensitively. Only the last group may leave out its id, which then
                // defaults to 0. For example, "touch 100 200 began 1 300 200 moved" gives finger 1
                // Began at (100, 200) and finger 0 Moved at (300, 200).
                for (int i = 1; i + 2 < words.Length; i += 4)
                    Input.touches.Add(new Touch { position = new Vector2(Number(words[i]), Number(words[i + 1])), phase = Enum.Parse<TouchPhase>(words[i + 2], true), fingerId = i + 3 < words.Length ? int.Parse(words[i + 3]) : 0 });
                break;
            case "axis": Input.horizontal = Number(words[1]); break;
            case "key": Input.keysUp.Add(Enum.Parse<KeyCode>(words[1])); break;
            case "send":
                if ((target = Active(words[1])) == null) return;
                // The optional fourth word is passed on as text, or null when it is absent.
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "enter":
                var trigger = GameObject.Find(words[1]);
                var box = trigger == null ? null : trigger.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) Console.WriteLine(words[1] + ": no enabled trigger");
                else GameObject.Find("van").SendMessage("OnTriggerEnter", box);
                break;
            case "wait":
                // The count is seconds divided by Engine.FrameTime, less the one frame run below.
                // For example, "wait 1" gives 50 frames: 49 here plus 1. Frames are counted in
                // unscaled steps, so at a timeScale other than 1 the game clock advances by a
                // different amount. "wait 0" still runs the one closing frame.
                for (int frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime); frames > 1; frames--) Engine.Frame();
                break;
            // These commands change nothing beforehand; they are listed so they reach the frame
            // and the printing switch instead of the unknown-command branch.
            case "show": case "state": case "gui": case "gizmos": case "hit": break;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        // Every accepted command runs this frame. A pending LoadLevel is carried out at its end,
        // so "scene 3" is in place before the next command.
        Engine.Frame();
        switch (words[0])
        {
            case "show": foreach (var name in words.Skip(1)) Show(name); break;
            case "state":
                Console.WriteLine("level " + Application.loadedLevel + " timeScale " + Time.timeScale + " isGamePaused " + TimeController.isGamePaused
                    + " isTimeOver " + TimeController.isTimeOver + " prefs " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
                break;
            // Engine.drawn is cleared and refilled each frame, so this shows only what OnGUI drew
            // in the frame just run.
            case "gui": Console.WriteLine(Engine.drawn.Count == 0 ? "nothing drawn" : string.Join(Environment.NewLine, Engine.drawn)); break;
            case "gizmos": Engine.DrawGizmos().ForEach(Console.WriteLine); break;
            // When the object is missing, the notice is printed and null is still passed to
            // HitChecker.
            case "hit": Console.WriteLine("hit " + words[1] + " " + Mybutton.HitChecker(Active(words[1]))); break;
            case "axis": case "mouse": case "touch":
                var van = GameObject.Find("van");
                // After an input command, the van's steer shows how Rotation read that frame's
                // input. Scenes without a van print nothing.
                if (van != null) Console.WriteLine("steer " + van.GetComponent<CarController>().steer.ToString(CultureInfo.InvariantCulture));
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Active(string name)
    {
        var found = GameObject.Find(name);
        if (found == null) Console.WriteLine(name + ": no active object of that name");
        return found;
    }

    /// <summary>The object's state, and each component's enabled and public number and bool fields.</summary>
    static void Show(string name)
    {
        // Scenes.Find also reaches inactive objects, unlike Active, so a dialog that has not been
        // shown yet can still be inspected.
        var shown = Scenes.Find(name);
        if (shown == null) { Console.WriteLine(name + ": not in the scene"); return; }
        Console.WriteLine(name + (shown.activeSelf ? " active" : " inactive") + " position " + shown.transform.position + " rotation " + shown.transform.eulerAngles);
        // Transform is skipped because position and rotation are printed above. Each other
        // component lists its public instance bool, int and float fields, including inherited
        // ones, in invariant format.
        foreach (var component in shown.components.Where(c => !(c is Transform)))
        {
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(bool) || f.FieldType == typeof(int) || f.FieldType == typeof(float))
                .Select(f => f.Name + "=" + Convert.ToString(f.GetValue(component), CultureInfo.InvariantCulture));
            Console.WriteLine("  " + component.GetType().Name + " " + string.Join(" ", fields));
        }
    }
}
