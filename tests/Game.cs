using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

namespace TimeRunner.Tests
{
    /// <summary>
    /// One launch of the game: its own copy of the game, engine and host assemblies, so each
    /// launch starts from nothing, as a new process on the device would. Launch starts the host
    /// and Do types commands into it.
    /// </summary>
    public class Game
    {
        readonly AssemblyLoadContext m_context = new Fresh();
        Func<string, string> m_host;
        public readonly string Data;
        public readonly List<string> Log = new List<string>();

        public Game(string dataDir)
        {
            Data = dataDir;
            SetStatic("UnityEngine.Engine", "PersistentDataPath", dataDir);
        }

        /// <summary>Starts the host as `dotnet run --project host -- --data DIR ARGS` would.</summary>
        public static Game Launch(string dataDir, params string[] args)
        {
            Game game = new Game(dataDir);
            List<string> all = new List<string> { "--data", dataDir };
            all.AddRange(args);
            game.m_host = (Func<string, string>)game.Call("Host.Program", "Start", all.ToArray(), (Action<string>)(line => { lock (game.Log) game.Log.Add(line); }));
            return game;
        }

        /// <summary>A launch (on a new data folder if none) that reaches the main menu with its start-up pop-ups closed.</summary>
        public static Game ToMenu(string data = null, params string[] args)
        {
            Game game = Launch(data ?? NewDataDir(), args);
            Xunit.Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 20));
            for (int i = 0; i < 3 && !game.Show("screen:").EndsWith("popup: E_NONE"); i++)
                game.Do("tap OnOKClick");
            return game;
        }

        /// <summary>The game's GameInfo.</summary>
        public dynamic Info
        {
            get { return Call("GameInfo", "Instance"); }
        }

        /// <summary>Types one command; returns what the screen printed.</summary>
        public string Do(string command)
        {
            return m_host(command);
        }

        /// <summary>One line of `show` that starts with the given label, e.g. "screen:".</summary>
        public string Show(string label)
        {
            foreach (string line in Do("show").Split('\n'))
            {
                if (line.StartsWith(label))
                    return line.Trim();
            }
            return "";
        }

        /// <summary>The value of a visible text, as `show` lists it ("name=value").</summary>
        public string Text(string name)
        {
            Match m = Regex.Match(Show("texts:"), "(^|[ :|] ?)" + Regex.Escape(name) + "=([^|]*)");
            return m.Success ? m.Groups[2].Value.Trim() : null;
        }

        /// <summary>Waits up to the given seconds, a quarter second at a time, until the condition holds.</summary>
        public bool WaitFor(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += 0.25f)
            {
                if (condition())
                    return true;
                Do("wait 0.25");
            }
            return condition();
        }

        public Type Type(string name)
        {
            foreach (string assembly in new[] { "TimeRunner", "Stubs", "Host" })
            {
                Type type = m_context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
                if (type != null)
                    return type;
            }
            throw new ArgumentException(name);
        }

        public dynamic Call(string type, string method, params object[] args)
        {
            return Type(type).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>A static field or property of the game, e.g. Get("PlayerController", "instance").</summary>
        public dynamic Get(string type, string member)
        {
            Type t = Type(type);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo field = t.GetField(member, flags);
            return field != null ? field.GetValue(null) : t.GetProperty(member, flags).GetValue(null);
        }

        public void SetStatic(string type, string field, object value)
        {
            Type(type).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>Loads the game's own assemblies afresh; the framework's stay shared.</summary>
        class Fresh : AssemblyLoadContext
        {
            public Fresh() : base(null, true)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name != "Tests" && File.Exists(file) && !name.Name.StartsWith("xunit") ? LoadFromAssemblyPath(file) : null;
            }
        }

        public static string NewDataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "timerunner-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
