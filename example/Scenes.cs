// The host's part of each scene in the build list: the objects that the game's scripts find by
// name or tag or hold in their fields, with those fields set as Unity's inspector would.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Host.Start sets this from --touch-joystick; Level reads it each time a level is built to
    /// choose the joystick script.
    /// </summary>
    public static bool TouchJoystick;

    /// <summary>
    /// Engine.Load takes a position in this list, so the order matters: 0 MainMenuScene, 1
    /// PonySelection, 2 HorseSelection, 3 LevelSelection, then Level1 to Level10 at 4 to 13.
    /// </summary>
    public static void Register()
    {
        // Cleared first so that a second Host.Start does not add every scene twice.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("MainMenuScene", MainMenu));
        Engine.Scenes.Add(("PonySelection", () => Picker<PonySelection>(new Vector3(716, 2.27f, 308))));
        Engine.Scenes.Add(("HorseSelection", () => Picker<HorseSelection>(new Vector3(704.8f, 2.4f, 267))));
        Engine.Scenes.Add(("LevelSelection", LevelPicker));
        for (int n = 1; n <= 10; n++)
        {
            // A copy for each pass: otherwise the lambdas would all share the loop variable and
            // build its final value, 11.
            int level = n;
            Engine.Scenes.Add(("Level" + n, () => Level(level)));
        }
    }

    /// <summary>
    /// Finds a public field by name; a misspelt or non-public name makes GetField return null and
    /// the call throw, and the value must already have the field's exact type.
    /// </summary>
    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    /// <summary>
    /// The BoxCollider is what lets Engine.Frame deliver mouse messages to the object; DialogButton
    /// turns those messages into its touch events.
    /// </summary>
    static GameObject Button(string name, GameObject parent = null)
    {
        var button = new GameObject(name, parent);
        button.AddComponent<BoxCollider>();
        button.AddComponent<DialogButton>();
        return button;
    }

    /// <summary>An object named after the script, holding it, with a button for each field named.</summary>
    static T Script<T>(params string[] buttons) where T : MonoBehaviour, new()
    {
        // The object takes the type's name, for example MainMenuClickListeners, so Show and Find
        // can reach it by that name.
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        // Each button is a top-level object named after its field, so tap Play reaches the button
        // held in the Play field.
        foreach (var name in buttons) Set(script, name, Button(name));
        return script;
    }

    static void Hud()
    {
        // Scripts find this object by the name HudCamera (MangoBehaviourPony does), so the name
        // must stay.
        var hud = new GameObject("HudCamera");
        // The AudioSource is added first because AudioScript plays through the audio property,
        // which returns this object's AudioSource.
        hud.AddComponent<AudioSource>();
        var audio = hud.AddComponent<AudioScript>();
        audio.BackgroundMusic = new AudioClip { name = "Music" };
        audio.ButtonClick = new AudioClip { name = "Click" };
        // Twelve slots, so that index 11, the carrot sound, exists; the other slots stay null.
        audio.Sounds = new AudioClip[12];
        audio.Sounds[11] = new AudioClip { name = "Carrot" };
    }

    static void MainMenu()
    {
        Hud();
        // The Sound button also carries a SpriteRenderer, whose sprite Show prints.
        Script<MainMenuClickListeners>("Sound", "Play", "RateUs").Sound.AddComponent<SpriteRenderer>();
    }

    static void Picker<T>(Vector3 camera) where T : MonoBehaviour, new()
    {
        Hud();
        // Only the position is set, and each picker passes its own camera point.
        new GameObject("MainCamera").transform.localPosition = camera;
        Script<T>("Back", "Select", "Forward", "Backward");
    }

    static void LevelPicker()
    {
        Hud();
        var picker = Script<LevelClickListeners>("Back");
        // Level buttons sit under BrightButtons and covers under DarkButtons, so hiding either
        // parent hides all ten of them through activeInHierarchy.
        GameObject bright = new GameObject("BrightButtons"), dark = new GameObject("DarkButtons");
        for (int n = 1; n <= 10; n++)
        {
            // Each LevelN button fills the picker's public field of the same name.
            Set(picker, "Level" + n, Button("Level" + n, bright));
            new GameObject("Cover" + n, dark);
        }
    }

    /// <summary>Level n: (n + 1) / 2 carrots for the pony, (n + 2) / 2 for the horse, 30 + 5n seconds.</summary>
    static void Level(int n)
    {
        Hud();
        var camera = new GameObject("MainCamera");
        camera.transform.localPosition = new Vector3(0, 2, -5);
        camera.AddComponent<SmoothFollowCS>();
        var orbit = camera.AddComponent<OrbitCamera>();
        // The pony stands at x 0 and the horse at x 5, the same x values their carrots use below.
        var pony = Animal("Pony", "PlayerSide", 0);
        var horse = Animal("Horse", "PlayerSideHorse", 5);
        // GetChild(1) is the pivot because Animal adds the mesh, pivot and side children in that
        // order; reordering them would change the orbit camera's target.
        orbit.target = pony.transform.GetChild(1);
        new GameObject("Flower").AddComponent<ElementMovement>();

        var controls = new GameObject("Controls");
        var joystick = new GameObject("JoyStick", controls);
        joystick.transform.localPosition = new Vector3(0.15f, 0.2f, 0);
        joystick.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
        // The cast lets both joystick types share one variable; Set fills their fields by name, so
        // both types must declare player, MainCamera and maxJoyDelta.
        var stick = TouchJoystick ? (MonoBehaviour)joystick.AddComponent<PlayerJoyStick>() : joystick.AddComponent<PlayerJoyStickMouse>();
        Set(stick, "player", pony.transform);
        Set(stick, "MainCamera", camera);
        // The value must be a float, because SetValue will not convert a double into a float
        // field.
        Set(stick, "maxJoyDelta", 0.1f);

        var main = new GameObject("MainScript").AddComponent<MainScript>();
        // For n = 1 this gives 1 pony carrot, 1 horse carrot and 35 seconds; for n = 4 it gives 2,
        // 3 and 50; for n = 10 it gives 5, 6 and 80.
        main.NoofCarrotsPony = (n + 1) / 2;
        main.NoofCarrotsHorse = (n + 2) / 2;
        main.targetTime = 30 + 5 * n;
        main.MainCamera = camera;
        // The pony is the animal in play at the start.
        main.Player = main.Pony = pony;
        main.Horse = horse;
        main.Buttons = new GameObject("Buttons");
        main.SwitchHorse = Button("SwitchHorse", main.Buttons);
        main.SwitchHorse.AddComponent<SpriteRenderer>();
        main.Bars = new GameObject("Bars");
        main.TimeText = new GameObject("TimeText", main.Bars).AddComponent<TextMesh>();
        main.CarrotTextPony = new GameObject("CarrotTextPony", main.Bars).AddComponent<TextMesh>();
        main.CarrotTextHorse = new GameObject("CarrotTextHorse", main.Bars).AddComponent<TextMesh>();
        // Only Objective starts visible; the pause, fail and success panels start hidden.
        main.PauseScreen = Panel("PauseObj", false, "Restart", "MainMenuButton", "NotNowButton");
        main.ObjFail = Panel("ObjFail", false, "Restart", "MainMenuButton");
        main.ObjSuccess = Panel("ObjSuccess", false, "MainMenuButton");
        main.Objective = Panel("Objective", true, "NotNowButton");

        // Each animal carries its own listener script, and both receive the same camera, controls,
        // pause panel and buttons.
        var listeners = new MonoBehaviour[] { pony.AddComponent<ClickListeners>(), horse.AddComponent<ClickListenersHorse>() };
        foreach (var listener in listeners)
        {
            // player is the listener's own transform, the animal it is attached to.
            Set(listener, "player", listener.transform);
            Set(listener, "MainCamera", camera);
            Set(listener, "Controls", controls);
            Set(listener, "PauseObj", main.PauseScreen);
        }
        foreach (var name in new[] { "JumpButton", "Pause" })
        {
            // One button object per name goes into the fields of both listeners, so both see the
            // same object.
            var button = Button(name);
            foreach (var listener in listeners) Set(listener, name, button);
        }

        // Carrots line up ahead of each animal at z = 2i + 1, that is z 3, 5 and onward: the
        // pony's on x 0 and the horse's on x 5.
        for (int i = 1; i <= main.NoofCarrotsPony; i++) Carrot<MangoBehaviourPony>("PonyCarrot" + i, 0, i);
        for (int i = 1; i <= main.NoofCarrotsHorse; i++) Carrot<MangoBehaviour9>("HorseCarrot" + i, 5, i);
    }

    /// <summary>A pony or horse facing +z: Idle, Trot, Gallop and Jump clips, mesh, pivot and side collider.</summary>
    static GameObject Animal(string name, string sideTag, float x)
    {
        // The tag repeats the name, Pony or Horse.
        var animal = new GameObject(name) { tag = name };
        animal.transform.localPosition = new Vector3(x, 0, 0);
        animal.AddComponent<CharacterController>();
        var animation = animal.AddComponent<Animation>();
        // Idle, Trot and Gallop loop, while Jump plays once.
        foreach (var clip in new[] { "Idle", "Trot", "Gallop" }) animation.AddClip(clip, 1, true);
        animation.AddClip("Jump", 1, false);
        animation.Play("Idle");
        // The mesh is child 0.
        new GameObject(name + "Mesh", animal).AddComponent<Renderer>();
        // The pivot is child 1, one unit up, tagged PonyPivot or HorsePivot.
        new GameObject(name + "Pivot", animal) { tag = name + "Pivot" }.transform.localPosition = new Vector3(0, 1, 0);
        // The side box is child 2, half a unit up and half a unit ahead; for the pony its tag,
        // PlayerSide, is what MangoBehaviourPony checks.
        var side = new GameObject(name + "Side", animal) { tag = sideTag };
        side.transform.localPosition = new Vector3(0, 0.5f, 0.5f);
        side.AddComponent<BoxCollider>();
        return animal;
    }

    /// <summary>A panel whose PauseMenuButtons hold its buttons; NotNowButton closes the panel.</summary>
    static GameObject Panel(string name, bool active, params string[] buttons)
    {
        var panel = new GameObject(name);
        var script = panel.AddComponent<PauseMenuButtons>();
        // PauseObj points at the panel itself.
        script.PauseObj = panel;
        // The buttons are children of the panel, so they hide and show with it.
        foreach (var button in buttons) Set(script, button, Button(button, panel));
        // The panel is hidden only after it is built; Load wakes only active objects, so a hidden
        // panel's script gets Awake when the panel is first shown.
        if (!active) panel.SetActive(false);
        return panel;
    }

    static void Carrot<T>(string name, float x, int i) where T : MonoBehaviour, new()
    {
        var carrot = new GameObject(name);
        carrot.transform.localPosition = new Vector3(x, 0.5f, 2 * i + 1);
        var box = carrot.AddComponent<BoxCollider>();
        // As a trigger, the carrot receives OnTriggerEnter when a non-trigger box, such as an
        // animal's side box, first overlaps it.
        box.isTrigger = true;
        box.size = new Vector3(0.5f, 0.5f, 0.5f);
        carrot.AddComponent<T>();
    }
}
