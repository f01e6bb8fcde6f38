// Stand-in for the Unity engine: time, input, the screen, the application and its web page,
// logging, resources and the saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static double unscaledTimeD;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)timeD; } }
        public static float timeSinceLevelLoad { get { return (float)timeD; } }

        internal static void Reset()
        {
            timeD = unscaledTimeD = 0;
            deltaTime = 0;
            timeScale = 1;
        }

        internal static void Advance(float unscaled)
        {
            deltaTime = unscaled * timeScale;
            timeD += deltaTime;
            unscaledTimeD += unscaled;
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public static class Input
    {
        internal static List<KeyCode> down = new List<KeyCode>();
        public static bool simulateMouseWithTouches;

        // True in the frame the key was pressed only.
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 910;
        public static int height = 512;
    }

    public static class Application
    {
        public static bool isWebPlayer;
        // The web page: takes each ExternalEval and ExternalCall as a line of text.
        public static Action<string> page;

        // Ignored on the web player, as in Unity's; elsewhere the host's loop ends after the frame.
        public static void Quit()
        {
            if (!isWebPlayer) EngineHost.quitting = true;
        }

        public static void ExternalEval(string script)
        {
            if (isWebPlayer && page != null) page("ExternalEval " + script);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            if (isWebPlayer && page != null) page("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Output.WriteLine(message);
        }

        public static void LogError(object message)
        {
            EngineHost.Output.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        // There are no assets here: a blank placeholder named after the path.
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    // Kept in a plain text file in the working directory, written by Save and read at first use;
    // loading a scene starts as a new launch would, from what the file holds.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = !File.Exists(FileName) ? new Dictionary<string, int>()
                        : File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
                }
                return values;
            }
        }

        internal static void Forget()
        {
            values = null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
