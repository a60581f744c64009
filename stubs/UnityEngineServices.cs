// Stand-in for Unity's services (UnityEngine): time, input, screen, camera rays and box colliders,
// text meshes, renderers, audio (printed), PlayerPrefs (kept in a file), Random, Debug and
// Application. Not Unity: each does the small part of the work that the game's scripts need.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, time, realtimeSinceStartup;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets what is pressed for each frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysReleased = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysReleased.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static int touchCount => touches.Length;

        public static void Release()
        {
            keysHeld.Clear();
            keysReleased.Clear();
            mouseButtonDown = false;
            touches = new Touch[0];
        }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    /// <summary>A fixed landscape screen; 100 pixels are one world unit, the centre is the world's origin.</summary>
    public static class Screen
    {
        public const float pixelsPerUnit = 100;
        public static int width => 1920;
        public static int height => 1080;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static ScreenOrientation orientation;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>A box of the object's position plus or minus half its scale.</summary>
    public class Collider : Component
    {
        internal bool Holds(Vector3 p)
        {
            Vector3 c = transform.position, s = transform.localScale;
            return Mathf.Abs(p.x - c.x) <= s.x / 2 && Mathf.Abs(p.y - c.y) <= s.y / 2;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public Ray ScreenPointToRay(Vector3 point) => new Ray
        {
            origin = new Vector3((point.x - Screen.width / 2f) / Screen.pixelsPerUnit, (point.y - Screen.height / 2f) / Screen.pixelsPerUnit, transform.position.z)
        };
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active collider whose box holds the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = Engine.Live().OfType<Collider>().Where(c => c.Holds(ray.origin)).OrderBy(c => c.transform.position.z).FirstOrDefault() };
            return hit.collider != null;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        Material own;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get => own ?? (own = new Material { color = sharedMaterial.color });
            set => own = value;
        }

        internal override Component Clone()
        {
            Renderer copy = (Renderer)base.Clone();
            copy.own = null;
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Play and stop are printed with the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;
        float startedAt = -1;

        public bool isPlaying => startedAt >= 0 && (loop || Time.realtimeSinceStartup - startedAt < clip.length);

        public void Play()
        {
            startedAt = Time.realtimeSinceStartup;
            Console.WriteLine("sound: play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("sound: stop " + clip.name);
            startedAt = -1;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder: read at start, written on Save.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>min included, max left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }
}
