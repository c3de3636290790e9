// The start: plays the Unity host's part for Scene1, running its frames on commands read one a line (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Holds the controller of the loaded Scene1 and is null until the first load, so a "coroutine"
    /// command before "load" ends in an error line.
    /// </summary>
    static GameController controller;
    /// <summary>
    /// These hold the input queued by the key, click and touch commands. Frame hands them to
    /// exactly one frame and then clears them.
    /// </summary>
    static KeyCode? keyUp;
    static Vector2? click;
    static readonly List<Touch> touches = new List<Touch>();

    public static void Main()
    {
        // Invariant culture makes float.Parse read "0.5" with a dot and makes the printed numbers
        // use a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The device starts lying flat, reading (0, 0, -1), the same level reading the tests load
        // with.
        Input.acceleration = new Vector3(0, 0, -1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator. A blank line gives no words and is skipped
            // below.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                    Run(words);
            }
            catch (Exception e)
            {
                // Any bad command prints one error line and reading goes on: a missing word (index
                // out of range), a bad number or an unknown name. Reflection wraps a script's
                // exception, so the inner message is the one printed.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "prefs":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "load":
                Load("Scene1");
                break;
            case "frames":
                // A count of zero or less runs no frame.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Frame();
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "key":
                // Only escape is known. The throw expression turns any other key into the error
                // line before keyUp changes.
                keyUp = words[1] == "escape" ? KeyCode.Escape : throw new FormatException("unknown key " + words[1]);
                break;
            case "click":
                click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "touch":
                // Phase names match case-insensitively, so "began" and "Began" both work. Every
                // touch queued before the next frame goes into that frame together.
                touches.Add(new Touch { fingerId = int.Parse(words[1]), phase = Enum.Parse<TouchPhase>(words[2], true), position = new Vector2(float.Parse(words[3]), float.Parse(words[4])) });
                break;
            case "set":
                // Sets any public static field of GameController by name, converting the int to
                // the field's type. A bool field therefore takes 0 for false and any other number
                // for true, e.g. "set isGO 1".
                var field = typeof(GameController).GetField(words[1], BindingFlags.Public | BindingFlags.Static)
                    ?? throw new FormatException("GameController has no static " + words[1]);
                field.SetValue(null, Convert.ChangeType(int.Parse(words[2]), field.FieldType));
                break;
            case "coroutine":
                // Calls the named public method with no arguments and runs the IEnumerator it
                // returns as a coroutine on the controller. Its first step runs at once, inside
                // the command.
                controller.StartCoroutine((IEnumerator)typeof(GameController).GetMethod(words[1]).Invoke(controller, null));
                break;
            case "velocity":
                GameController.curBoat.GetComponent<Rigidbody>().velocity = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "screen":
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                break;
            case "show":
                Show();
                break;
            default:
                throw new FormatException("unknown command " + words[0]);
        }
    }

    static void Frame()
    {
        // Each frame is 1/60 s long before timeScale is applied.
        EngineLoop.Frame(1 / 60f, keyUp, click, touches.ToArray());
        keyUp = null;
        click = null;
        touches.Clear();
        // A scene that Application.LoadLevel asked for during the frame is loaded after the frame
        // ends, never in the middle of it.
        if (EngineLoop.sceneAsked != null)
            Load(EngineLoop.sceneAsked);
    }

    /// <summary>Scene1 is built anew; any other scene, such as Menu, is not in this project and leaves the scene empty.</summary>
    static void Load(string scene)
    {
        // Cleared first, so that a request is handled only once.
        EngineLoop.sceneAsked = null;
        if (scene == "Scene1")
        {
            controller = Scene1.Load();
            Console.WriteLine("Scene1 loaded");
        }
        else
        {
            // The old scene is still unloaded, so no objects remain and later frames only advance
            // time.
            EngineLoop.Clear();
            Console.WriteLine(scene + " shown (not in this project; load starts Scene1)");
        }
    }

    static void Show()
    {
        // Time prints with up to two decimals. The boat line is skipped while curBoat is still
        // null.
        Console.WriteLine($"time {Time.time:0.##} timeScale {Time.timeScale}");
        var boat = GameController.curBoat;
        if (boat != null)
            Console.WriteLine($"curBoat {boat.name} position {boat.transform.position} rotation {boat.transform.rotation} accFac {GameController.accFac}"
                + $" constraints {boat.GetComponent<Rigidbody>().constraints} steer {boat.GetComponent<onscreen_steer>().enabled}");
        if (controller != null)
            Console.WriteLine($"music {controller.GetComponent<AudioSource>().isPlaying} coinTrig {controller.coinTrig} coinLane {controller.coinLane}");
        Console.WriteLine($"turnLeft {GameController.turnLeft} turnRight {GameController.turnRight} trig {GameController.trig}"
            + $" haxis {onscreen_steer.haxis:0.###} steer_angle {onscreen_steer.steer_angle:0.##}");
        Console.WriteLine($"score {GameController.score} coinCount {GameController.coinCount} finishNo {GameController.finishNo}"
            + $" isGO {GameController.isGO} isRO {GameController.isRO}");
        // A key that was never set prints 0, which is what PlayerPrefs.GetInt gives for a missing
        // key.
        Console.WriteLine("prefs " + string.Join(" ", new[] { "ridePref", "mode", "control", "soundOff", "HScore", "Count", "loading" }
            .Select(key => key + " " + PlayerPrefs.GetInt(key))));
        foreach (var o in EngineLoop.objects)
            Console.WriteLine($"object {o.name} {(o.activeSelf ? "active" : "inactive")} {o.transform.position}");
        foreach (var item in EngineLoop.drawn)
            Console.WriteLine($"gui {item.kind} \"{item.content}\" {item.rect} rotation {item.rotation:0.##}");
    }
}
