// Stand-in for the Unity engine: the frame loop and its clocks and input (Time, Input, Touch).
// The class Engine is not part of Unity's API: it holds the hooks the host program uses to play
// the Unity player's part (settings, scenes, asset bundles, frames, input, what the GUI drew).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        // Settings.
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static string DeviceModel = "Stand-in Device";
        public static Func<string, string> MapUrl = url => url;
        public static TextWriter Out = Console.Out;
        public static Action<string> Log;
        public static string[] LayerNames = NewLayerNames();
        public static bool QuitRequested { get; internal set; }
        public static int FrameRate = 30;
        public static float MovieSeconds;

        // While true, new objects are assets (prefabs): outside the scene, no lifecycle calls.
        public static bool CreatingAssets;

        // Input for the next frame.
        public static Vector3 Acceleration;
        public static string PressGui;

        // What the last OnGUI pass drew.
        public static List<string> GuiButtons = new List<string>();
        public static List<string> GuiLabels = new List<string>();

        internal static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Func<string, Object>> Bundles =
            new Dictionary<string, Func<string, Object>>();

        static readonly List<Action> s_Posted = new List<Action>();
        static Touch[] s_NextTouches = new Touch[0];
        static readonly List<KeyCode> s_NextKeys = new List<KeyCode>();

        static string[] NewLayerNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "";
            }
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public static void AddScene(string name, Action build) => Scenes.Add(new KeyValuePair<string, Action>(name, build));

        // Switches to the scene now (the player's first scene), then Awake/OnEnable.
        public static void LoadScene(string name)
        {
            int index = Scenes.FindIndex(s => s.Key == name);
            if (index < 0) throw new ArgumentException("No scene named " + name);
            Application.SwitchNow(index);
        }

        public static void AddBundle(string fileName, Func<string, Object> load) => Bundles[fileName] = load;

        // Thread-safe: the action runs at the start of the next frame.
        public static void Post(Action action)
        {
            lock (s_Posted)
            {
                s_Posted.Add(action);
            }
        }

        // The app goes to the background (false) or comes back (true): OnApplicationPause(true)
        // then OnApplicationFocus(false), or OnApplicationFocus(true) then OnApplicationPause(false).
        public static void Focus(bool focus)
        {
            CallAll(focus ? "OnApplicationFocus" : "OnApplicationPause", true);
            CallAll(focus ? "OnApplicationPause" : "OnApplicationFocus", false);
        }

        public static void Touch(params Touch[] touches) => s_NextTouches = touches ?? new Touch[0];
        public static void Key(KeyCode key) => s_NextKeys.Add(key);

        public static IEnumerable<GameObject> SceneRoots()
        {
            foreach (GameObject go in Lifecycle.Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                {
                    yield return go;
                }
            }
        }

        // Runs frames for this much unscaled time.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * FrameRate - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Action[] posted;
            lock (s_Posted)
            {
                posted = s_Posted.ToArray();
                s_Posted.Clear();
            }
            foreach (Action a in posted)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }

            Time.Advance(1.0 / FrameRate);
            // While a request is on its way, frames take real time, as on a device.
            if (WWW.Pending)
            {
                System.Threading.Thread.Sleep(1000 / FrameRate);
            }
            WWW.Snapshot();
            AsyncOperation.Snapshot();
            Input.NextFrame(s_NextTouches, s_NextKeys);
            s_NextTouches = new Touch[0];
            s_NextKeys.Clear();

            Lifecycle.RunStarts();
            CallAll("FixedUpdate");
            Physics.Step();
            CallAll("Update");
            Coroutines.Run(false);
            Invokes.Run();
            CallAll("LateUpdate");
            RunGui();
            Coroutines.Run(true);
            Animation.AdvanceAll(Time.deltaTime);
            AudioSource.AdvanceAll(Time.deltaTime);
            Lifecycle.RunDestroys();
            Application.RunPendingSwitch();
        }

        // Update, LateUpdate...: started, enabled scripts of active objects, in creation order.
        static void CallAll(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in Lifecycle.Behaviours.ToArray())
            {
                if (mb.m_Started && mb.IsActiveAndEnabled && Messages.Has(mb, message))
                {
                    Messages.Send(mb, message, arg);
                }
            }
        }

        static void RunGui()
        {
            GuiButtons.Clear();
            GuiLabels.Clear();
            foreach (MonoBehaviour mb in Lifecycle.Behaviours.ToArray())
            {
                if (mb.m_Started && mb.IsActiveAndEnabled && Messages.Has(mb, "OnGUI"))
                {
                    Messages.Send(mb, "OnGUI");
                }
            }
            PressGui = null;
        }

        internal static void LogException(Exception e) => Log?.Invoke("Exception: " + e);
    }

    public static class Time
    {
        internal static double s_Time;
        static double s_Real;
        static double s_LevelStart;
        static float s_Delta;
        static int s_Frames;
        static double s_Held;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime => s_Delta;
        public static float time => (float)s_Time;
        public static float fixedTime => (float)s_Time;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelStart);
        public static float realtimeSinceStartup => (float)s_Real;
        public static int frameCount => s_Frames;

        // The player was held (a full-screen movie) while the time ran: the real clock has it, the next
        // frame's step as much as a step may.
        internal static void Hold(double seconds) => s_Held += seconds;

        internal static void Advance(double step)
        {
            step += s_Held;
            s_Held = 0;
            s_Real += step;
            // As Unity's maximumDeltaTime (1/3 s by default): a step counts no more than that.
            step = Math.Min(step, 1 / 3.0);
            s_Frames++;
            s_Delta = (float)(step * timeScale);
            s_Time += step * timeScale;
        }

        internal static void LevelLoaded() => s_LevelStart = s_Time;
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase, int fingerId = 0)
        {
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
            this.fingerId = fingerId;
        }

        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public TouchPhase phase { get; }
        public int fingerId { get; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static readonly List<KeyCode> s_Keys = new List<KeyCode>();

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Vector3 acceleration => Engine.Acceleration;
        public static Touch GetTouch(int index) => s_Touches[index];

        // A key typed by the host is down for one frame.
        public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);

        internal static void NextFrame(Touch[] touches, List<KeyCode> keys)
        {
            s_Touches = touches;
            s_Keys.Clear();
            s_Keys.AddRange(keys);
        }
    }
}
