// A plain stand-in for the Unity engine: the frame loop, time, screen, input, player prefs and quitting.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The host's part, which only this stand-in has: a fresh scene and its frames.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int frames;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            frames = 0;
            Physics2D.contacts.Clear();
            PlayerPrefs.values.Clear();
            Input.touches = new Touch[0];
            Application.hasQuit = false;
            // The same scene plays the same way each time.
            Random.generator = new System.Random(1);
        }

        // One frame of 1/50 s: OnEnable and Start, FixedUpdate, physics, Update, then the invokes that are due.
        public static void Frame()
        {
            frames++;
            List<MonoBehaviour> woken = behaviours().Where(b => !b.awake).ToList();
            foreach (MonoBehaviour behaviour in woken)
            {
                behaviour.awake = true;
                behaviour.send("OnEnable");
            }
            foreach (MonoBehaviour behaviour in woken.Where(b => b.runs && !b.started))
            {
                behaviour.started = true;
                behaviour.send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours()) if (behaviour.runs) behaviour.send("FixedUpdate");
            Physics2D.step();
            foreach (MonoBehaviour behaviour in behaviours()) if (behaviour.runs) behaviour.send("Update");
            foreach (var invoke in invokes.Where(i => i.Item3 <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(invoke);
                invoke.Item1.send(invoke.Item2);
            }
        }

        static List<MonoBehaviour> behaviours() =>
            Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float smoothDeltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => Engine.frames * 0.02f;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets what the user touches and clicks.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;

        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        // The host's loop ends when this is set.
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }
}
