// A plain stand-in for the Unity engine, not the engine: only what the game's files call, with
// GUILayout drawing to the console. Each frame prints the controls in draw order, one a line, and
// numbers each control that takes input; a typed line "N" presses button N or flips toggle N, and
// "N text" puts the text into field N ("N" alone empties it).
using System;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
    }

    public class MonoBehaviour : Object
    {
    }

    public class GUILayoutOption
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color green = new Color { g = 1f, a = 1f };
        public static readonly Color white = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Vector2
    {
        public float x, y;

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3 { x = v.x, y = v.y };
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2 { x = v.x, y = v.y };
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The stand-in keeps no preferences (nothing here sets one), so there is nothing to delete.
        /// </summary>
        public static void DeleteAll()
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// The folder for the game's saved data: SaveData in the current directory.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory("SaveData").FullName; }
        }
    }

    public static class GUILayout
    {
        private static bool s_print;
        private static int s_control;
        private static int s_target;
        private static string s_text;

        /// <summary>
        /// Runs one frame of a GUI method: a pass that applies the typed line, if any, and prints
        /// nothing, then a pass that prints the controls. An exception in a pass is logged.
        /// </summary>
        public static void Frame(string line, Action onGUI)
        {
            string[] parts = (line ?? string.Empty).Split(' ', 2);
            if (int.TryParse(parts[0], out s_target))
            {
                s_text = parts.Length > 1 ? parts[1] : string.Empty;
                Pass(false, onGUI);
            }
            s_target = 0;
            Pass(true, onGUI);
        }

        private static void Pass(bool print, Action onGUI)
        {
            s_print = print;
            s_control = 0;
            try
            {
                onGUI();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        // Numbers the next input control, prints it when printing, and says whether the typed line
        // names it.
        private static bool Control(string shown)
        {
            s_control++;
            if (s_print)
            {
                Console.WriteLine("[" + s_control + "] " + shown);
            }
            return s_control == s_target;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            if (s_print)
            {
                Console.WriteLine(text);
            }
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return Control("\"" + text + "\"") ? s_text : text;
        }

        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            return TextField(text, options);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return Control("<" + text + ">");
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return Control((value ? "[x] " : "[ ] ") + text) ? !value : value;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void EndScrollView() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
    }
}
