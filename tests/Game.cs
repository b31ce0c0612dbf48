using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace TimeRunner.Tests
{
    /// <summary>
    /// One launch of the game: its own copy of the game and engine assemblies, so each launch
    /// starts from nothing, as a new process on the device would.
    /// </summary>
    public class Game
    {
        readonly AssemblyLoadContext m_context = new AssemblyLoadContext(null, true);

        public Game(string dataDir)
        {
            m_context.Resolving += (context, name) =>
            {
                string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(file) ? context.LoadFromAssemblyPath(file) : null;
            };
            SetStatic("UnityEngine.Engine", "PersistentDataPath", dataDir);
        }

        public Type Type(string name)
        {
            foreach (string assembly in new[] { "TimeRunner", "Stubs" })
            {
                Type type = m_context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
                if (type != null)
                    return type;
            }
            throw new ArgumentException(name);
        }

        public object Call(string type, string method, params object[] args)
        {
            return Type(type).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        public void SetStatic(string type, string field, object value)
        {
            Type(type).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static string NewDataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "timerunner-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
