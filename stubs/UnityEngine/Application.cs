// Stand-in for the Unity engine: Application (scenes, paths, platform, quit, URLs) and Resources
// (files under Resources/ beside the binaries, as TextAsset or AudioClip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        static int s_Level = -1;
        static int s_PendingLevel = -1;
        static AsyncOperation s_PendingOp;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.PersistentDataPath);
                return Engine.PersistentDataPath;
            }
        }

        public static NetworkReachability internetReachability => Engine.Reachability;
        public static RuntimePlatform platform => Engine.Platform;
        public static int loadedLevel => s_Level;
        public static void LoadLevel(int index) => RequestSwitch(index, null);
        public static void LoadLevel(string name) => RequestSwitch(IndexOf(name), null);

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation(false);
            op.m_Level = Check(index) ? index : -1;
            return op;
        }

        public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(IndexOf(name));
        /// <summary>
        /// Only sets Engine.QuitRequested here, for the host program to act on, whereas Unity's
        /// Quit shuts the running player down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Only writes the URL to Engine.Out in this stub, unlike Unity, which opens it with the
        /// system's default handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL: " + url);

        static int IndexOf(string name)
        {
            int index = Engine.Scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return index;
        }

        static bool Check(int index)
        {
            if (index >= 0 && index < Engine.Scenes.Count) return true;
            Debug.LogError("Level " + index + " couldn't be loaded: no such level.");
            return false;
        }

        // The switch happens at the end of the current frame.
        internal static void RequestSwitch(int index, AsyncOperation op)
        {
            if (Check(index))
            {
                s_PendingLevel = index;
                s_PendingOp = op;
            }
        }

        internal static void RunPendingSwitch()
        {
            if (s_PendingLevel < 0) return;
            int index = s_PendingLevel;
            AsyncOperation op = s_PendingOp;
            s_PendingLevel = -1;
            s_PendingOp = null;
            SwitchNow(index);
            if (op != null)
            {
                op.m_LiveDone = true;
                op.m_LiveProgress = 1f;
            }
        }

        internal static void SwitchNow(int index)
        {
            s_Level = index;
            Time.LevelLoaded();
            Lifecycle.SwitchScene(Engine.Scenes[index].Value);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
            m_Text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        }

        public string text => m_Text;
        public byte[] bytes => m_Bytes;
        public override string ToString() => m_Text;
    }

    public static class Resources
    {
        static readonly string[] s_TextExt = { ".xml", ".txt", ".json", ".bytes", ".csv" };
        static readonly string[] s_SoundExt = { ".wav", ".mp3", ".ogg" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (s_Loaded.TryGetValue(path, out Object cached)) return cached;
            Object asset = LoadFile(path);
            if (asset != null)
            {
                s_Loaded[path] = asset;
            }
            return asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Returns an operation that is already done and frees nothing, whereas Unity unloads the
        /// assets nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);

        static Object LoadFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string file = null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string candidate in files)
            {
                string ext = Path.GetExtension(candidate).ToLowerInvariant();
                if (string.Equals(Path.GetFileNameWithoutExtension(candidate), name, StringComparison.OrdinalIgnoreCase)
                    && (Array.IndexOf(s_TextExt, ext) >= 0 || Array.IndexOf(s_SoundExt, ext) >= 0))
                {
                    file = candidate;
                    break;
                }
            }
            if (file == null) return null;
            Object asset;
            if (Array.IndexOf(s_TextExt, Path.GetExtension(file).ToLowerInvariant()) >= 0)
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else
            {
                // A sound file is not read here: each one gives a fresh AudioClip built from a
                // fixed argument, while Unity decodes the clip's audio data.
                asset = new AudioClip(1f);
            }
            asset.name = name;
            asset.m_IsAsset = true;
            return asset;
        }
    }
}
