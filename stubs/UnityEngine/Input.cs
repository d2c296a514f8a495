// Stands in for the Unity engine: keys, time, cursor, application and log. The keys are those that
// the host pressed or released for the current frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, P, S, W, Space, Return, KeypadEnter, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(Enum.Parse<KeyCode>(name, true));
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }
    }

    /// <summary>
    /// deltaTime is one frame step times timeScale, so a timeScale of 0 stops game time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Sends OnApplicationQuit to every script.
        /// </summary>
        public static void Quit()
        {
            foreach (var behaviour in Host.behaviours.ToArray())
            {
                behaviour.Call("OnApplicationQuit");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
