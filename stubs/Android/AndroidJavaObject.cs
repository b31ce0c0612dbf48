// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass,
// AndroidJavaException). There is no Java VM here: a small registry maps each Java class name the
// game uses to a plain C# stand-in of that Java class (folder stubs/Android), and calls reach it
// by reflection under the Java method or field name. An unknown class, method or field throws
// AndroidJavaException as the Java side would; an exception inside a stand-in comes out wrapped
// the same way. AndroidJavaObject arguments are passed to the stand-ins as the objects they hold,
// and Call<AndroidJavaObject> wraps what comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> registry = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(com.unity3d.player.UnityPlayer) },
            { "com.unity3d.player.UnityPlayerActivity", typeof(android.app.Activity) },
            { "android.content.Intent", typeof(android.content.Intent) },
            { "com.plugin.googleplus.GooglePlus", typeof(com.plugin.googleplus.GooglePlus) },
            { "com.plugin.googleplus.BBCallReceiver", typeof(com.plugin.googleplus.BBCallReceiver) },
            { "com.plugin.samsungiap.SamsungIAP", typeof(com.plugin.samsungiap.SamsungIAP) },
        };

        string className;
        Type type;
        object instance;
        bool disposed;

        /// <summary>new ClassName(args) on the Java side.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            Bind(className);
            object[] raw = Unwrap(args);
            ConstructorInfo ctor = type.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), raw));
            if (ctor == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className
                    + " takes (" + string.Join(", ", raw.Select(a => a == null ? "null" : a.GetType().Name)) + ")");
            instance = Run(() => ctor.Invoke(raw));
        }

        /// <summary>A class without an object (AndroidJavaClass).</summary>
        protected AndroidJavaObject(string className, bool classOnly)
        {
            Bind(className);
        }

        AndroidJavaObject(object javaObject)
        {
            instance = javaObject;
            type = javaObject.GetType();
            className = registry.Where(e => e.Value == type).Select(e => e.Key).FirstOrDefault() ?? type.FullName;
        }

        void Bind(string name)
        {
            Type t;
            // Only the classes in the registry can be reached; in Unity any class on the app's
            // Java classpath can be loaded.
            if (name == null || !registry.TryGetValue(name.Replace('/', '.'), out t))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + name);
            className = name.Replace('/', '.');
            type = t;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, false, args); }

        public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, false, args)); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, true, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, true, args)); }

        public T GetStatic<T>(string fieldName)
        {
            CheckLive();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            FieldInfo field = type.GetField(fieldName, flags);
            if (field != null) return As<T>(field.GetValue(null));
            PropertyInfo property = type.GetProperty(fieldName, flags);
            if (property != null) return As<T>(property.GetValue(null));
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in " + className);
        }

        /// <summary>
        /// Here this only drops the C# object; Unity's Dispose also releases the Java global
        /// reference.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
            instance = null;
        }

        public override string ToString()
        {
            return "AndroidJavaObject(" + className + ")";
        }

        void CheckLive()
        {
            if (disposed) throw new ObjectDisposedException("AndroidJavaObject(" + className + ")");
        }

        object Invoke(string methodName, bool isStatic, object[] args)
        {
            CheckLive();
            object[] raw = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), raw));
            if (method == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "non-static ")
                    + "method with name='" + methodName + "' and " + raw.Length + " argument(s) in " + className);
            if (!isStatic && instance == null)
                throw new AndroidJavaException("java.lang.NullPointerException: " + className + "." + methodName + " called without an object");
            return Run(() => method.Invoke(isStatic ? null : instance, raw));
        }

        static object Run(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                throw new AndroidJavaException(inner.GetType().Name + ": " + inner.Message, inner);
            }
        }

        static object[] Unwrap(object[] args)
        {
            if (args == null) return new object[0];
            return args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
        }

        static bool Fits(ParameterInfo[] parameters, object[] raw)
        {
            if (parameters.Length != raw.Length) return false;
            for (int i = 0; i < raw.Length; i++)
            {
                Type p = parameters[i].ParameterType;
                if (raw[i] == null ? p.IsValueType : !p.IsInstanceOfType(raw[i])) return false;
            }
            return true;
        }

        static T As<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(value == null ? null : value as AndroidJavaObject ?? new AndroidJavaObject(value));
            if (value == null) return default(T);
            if (value is T) return (T)value;
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
