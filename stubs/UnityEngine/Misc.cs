// Stand-in for the Unity engine: the small leaves (Screen, SystemInfo, Debug, Handheld, script
// attributes) and immediate-mode GUI (GUI, GUILayout): buttons and labels drawn by OnGUI are
// recorded in Engine.GuiButtons / Engine.GuiLabels, and Engine.PressGui presses a button.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, unlike Unity, which reports the current size of the screen or
        /// window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel => Engine.DeviceModel;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log?.Invoke(message != null ? message.ToString() : "Null");
        public static void LogWarning(object message) => Engine.Log?.Invoke("Warning: " + message);
        public static void LogError(object message) => Engine.Log?.Invoke("Error: " + message);
        public static void LogException(Exception exception) => Engine.LogException(exception);
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode,
            FullScreenMovieScalingMode scalingMode)
        {
            Engine.Out.WriteLine("Movie: " + path);
            // The movie holds the game until it ends or is tapped away.
            Time.Hold(Engine.MovieSeconds);
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        internal readonly Type m_Type1;
        internal readonly Type m_Type2;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [Serializable]
    public class GUIStyle
    {
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => Press(text);
        public static void Label(Rect position, string text) => Engine.GuiLabels.Add(text);

        /// <summary>
        /// Draws nothing here, unlike Unity, and unlike buttons and labels it is not recorded
        /// either.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        internal static bool Press(string text)
        {
            Engine.GuiButtons.Add(text);
            if (Engine.PressGui != null && Engine.PressGui == text)
            {
                Engine.PressGui = null;
                return true;
            }
            return false;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Press(text);
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption();
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption();
    }
}
