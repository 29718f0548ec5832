// The start: does the host's part that Unity would. It loads MainMenuScene, then reads one
// command a line from standard input; each command but show and quit runs one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Reading stops at the end of input or as soon as Command returns false, which happens on quit
    /// or once a script has asked to quit.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    /// <summary>Options: --android sets the platform to Android; --touch-joystick puts PlayerJoyStick on the joystick.</summary>
    public static void Start(params string[] args)
    {
        Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Scenes.TouchJoystick = args.Contains("--touch-joystick");
        // Host state is static, so the quit flag and any leftover touches are reset here in case
        // Start runs more than once in a process.
        Engine.QuitRequested = false;
        Input.touches.Clear();
        Scenes.Register();
        // Index 0 is MainMenuScene, the first entry that Scenes.Register adds.
        Engine.Load(0);
        // One frame runs before any command, so every script in the first scene has had Start
        // before input reaches it.
        Engine.Frame();
    }

    /// <summary>Runs one typed command; false once the game has quit.</summary>
    public static bool Command(string line)
    {
        // Runs of spaces are dropped, so a blank line leaves words empty: FirstOrDefault gives
        // null and no frame runs.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture reads 1.5 with a dot on any machine; a missing or unparsable argument
        // throws out of Command and so out of Main.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // The finger id is optional and defaults to 0: touch 100 200 uses finger 0, and touch 100
        // 200 2 uses finger 2.
        int FingerId(int i) => words.Length > i ? (int)Number(i) : 0;
        switch (words.FirstOrDefault())
        {
            case null: return true;
            // Down and up are sent in the same frame, down first.
            case "tap": Mouse(words[1], "OnMouseDown", "OnMouseUp"); break;
            case "down": Mouse(words[1], "OnMouseDown"); break;
            case "up": Mouse(words[1], "OnMouseUp"); break;
            case "key": Input.keysDown.Add(words[1]); Engine.Frame(); break;
            case "touch": Finger(FingerId(3), new Vector2(Number(1), Number(2)), TouchPhase.Began); break;
            case "move": Finger(FingerId(3), new Vector2(Number(1), Number(2)), TouchPhase.Moved); break;
            case "lift": Finger(FingerId(1), null, TouchPhase.Ended); break;
            // Falls through to drag, so the press also sets the pointer position and both take
            // effect in one frame.
            case "press": Input.mouseDown = true; goto case "drag";
            case "drag": Input.mousePosition = new Vector3(Number(1), Number(2), 0); Engine.Frame(); break;
            case "release": Input.mouseUp = true; Engine.Frame(); break;
            case "frames": Frames((int)Number(1)); break;
            // Seconds become frames at the current deltaTime: were it 0.02, wait 1.5 would give 75
            // frames; Math.Round rounds halves to even.
            case "wait": Frames((int)Math.Round(Number(1) / Time.deltaTime)); break;
            case "show": Show(words.Length > 1 ? words[1] : null); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        // Any frame run above may have set QuitRequested, and false here ends Main's loop.
        return !Engine.QuitRequested;
    }

    static void Frames(int count)
    {
        // Stops early once a script asks to quit, so no frames run after it.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    /// <summary>Touch and mouse messages go to the object that Find gives.</summary>
    static void Mouse(string name, params string[] messages)
    {
        var target = Find(name);
        if (target == null) Console.WriteLine("no object " + name);
        // When the name is not found the frame still runs, with no messages, so every mouse
        // command advances exactly one frame; Engine.Frame delivers the pairs in order.
        Engine.Frame(target == null ? new (GameObject, string)[0] : messages.Select(m => (target, m)).ToArray());
    }

    /// <summary>That finger at the point (where it was, if none) in this phase, its delta taken from where it was.</summary>
    static void Finger(int id, Vector2? at, TouchPhase phase)
    {
        int i = Input.touches.FindIndex(t => t.fingerId == id);
        // A move or lift of a finger that is not down changes nothing, though a frame still runs;
        // a touch with a finger that is already down replaces it.
        if (i >= 0 || phase == TouchPhase.Began)
        {
            // A new touch starts from its own point, so its delta is zero; touch 100 200 followed
            // by move 130 180 gives a delta of (30, -20).
            var from = i < 0 || phase == TouchPhase.Began ? at.Value : Input.touches[i].position;
            // Lift passes no point, so the finger stays where it was and its delta is zero.
            var to = at ?? from;
            var touch = new Touch { fingerId = id, position = to, deltaPosition = new Vector2(to.x - from.x, to.y - from.y), phase = phase };
            if (i < 0) Input.touches.Add(touch); else Input.touches[i] = touch;
        }
        Engine.Frame();
    }

    static void Show(string name)
    {
        // Without a name, prints the scene, every PlayerPrefs pair and the public fields of
        // StaticVariables, read by reflection.
        if (name == null)
        {
            Console.WriteLine("scene: " + Engine.SceneName);
            Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All().Select(p => p.Key + "=" + p.Value)));
            Console.WriteLine("static: " + string.Join(", ", typeof(StaticVariables).GetFields().Select(f => f.Name + "=" + f.GetValue(null))));
            return;
        }
        // Unlike Find, this lists every object of that name, inactive ones included.
        var found = Engine.Objects.Where(o => o.name == name).ToList();
        if (found.Count == 0) Console.WriteLine("no object " + name);
        foreach (var o in found)
        {
            var parts = new List<string> { name, o.activeInHierarchy ? "active" : "inactive", "position " + o.transform.position, "rotation " + o.transform.eulerAngles };
            if (o.animation != null) parts.Add("clip " + o.animation.playingClip);
            if (o.GetComponent<TextMesh>() != null) parts.Add("text " + o.GetComponent<TextMesh>().text);
            if (o.GetComponent<SpriteRenderer>() != null) parts.Add("sprite " + o.GetComponent<SpriteRenderer>().sprite?.name);
            if (o.GetComponent<Renderer>()?.material.mainTexture != null) parts.Add("texture " + o.GetComponent<Renderer>().material.mainTexture.name);
            if (o.GetComponent<BoxCollider>() != null) parts.Add("collider " + (o.GetComponent<BoxCollider>().enabled ? "on" : "off"));
            // DialogButton is left out because every button that Scenes builds carries one.
            foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b is not DialogButton))
                parts.Add(b.GetType().Name + (b.enabled ? " on" : " off"));
            // Names the clip only while the source is playing.
            if (o.GetComponent<AudioSource>() != null) parts.Add("audio " + (o.GetComponent<AudioSource>().isPlaying ? o.GetComponent<AudioSource>().clip.name : "stopped"));
            Console.WriteLine(string.Join("; ", parts));
        }
    }
}
