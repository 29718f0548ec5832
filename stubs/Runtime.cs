// Stand-in for Unity's input, application, storage, asset and component classes that the game's
// scripts call. Audio, OpenURL and Quit print one line each instead of acting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly a sixtieth of a second here, whereas Unity reports the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>What the host sets for the coming frame; key presses, button edges and touch phases last one frame.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(string name) => keysDown.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        /// <summary>
        /// Only button 0 ever reads as pressed here, whereas Unity also reports the right and
        /// middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
                touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
        }
    }

    public static class Screen
    {
        public static int width = 1000, height = 500;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }

        /// <summary>The level loads at the end of this frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Engine.Scenes.FindIndex(s => s.name == name));

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) => Engine.Print("open url: " + url);
    }

    /// <summary>Integer preferences kept in the file at path, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> prefs;
        static string prefsPath;

        public static Dictionary<string, int> All()
        {
            if (prefsPath != path)
            {
                prefsPath = path;
                prefs = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return prefs;
        }

        public static int GetInt(string key) => All().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            All()[key] = value;
            // Each SetInt rewrites the whole file at once, whereas Unity writes preferences to
            // disk on PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>The file of that name, any extension and case, in the Resources folder beside the build.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Directory.EnumerateFiles(Path.Combine(AppContext.BaseDirectory, "Resources"))
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), path, StringComparison.OrdinalIgnoreCase));
            if (file == null) return null;
            // The result is a new empty object that carries only the file's name, whereas Unity
            // returns the asset loaded with its contents.
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Move shifts the position by the whole motion and ignores colliders, unlike Unity, which
        /// slides along colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        /// <summary>Whether the screen point lies in pixelInset placed at this object's viewport position.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
            return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width
                && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
        }
    }

    public class AnimationState
    {
        public string name;
        public float length, speed = 1, time;
        public bool loop, playing;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.GetValueOrDefault(name);
        public void AddClip(string name, float length, bool loop) => states[name] = new AnimationState { name = name, length = length, loop = loop };
        public string playingClip => states.Values.FirstOrDefault(s => s.playing)?.name;
        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.playing;

        /// <summary>Stops the other clips; a clip already playing goes on without rewinding.</summary>
        public bool Play(string name)
        {
            if (!states.TryGetValue(name, out var state)) return false;
            foreach (var other in states.Values) other.playing &= other == state;
            if (!state.playing) { state.playing = true; state.time = 0; }
            return true;
        }

        public void Stop()
        {
            foreach (var state in states.Values) state.playing = false;
        }

        internal void Tick(float dt)
        {
            foreach (var state in states.Values.Where(s => s.playing))
            {
                state.time += dt * state.speed;
                if (!state.loop && state.time >= state.length) state.playing = false;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("audio: play " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print("audio: stop");
        }

        public void PlayOneShot(AudioClip clip) => Engine.Print("audio: sound " + clip?.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
