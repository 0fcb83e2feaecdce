// A plain stand-in of the Unity engine: time, input, application, screen, GUI and log; the host sets what a device would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>A fixed step a frame.</summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("Debug.Log: " + message);
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the mouse, keys and touches before a frame; the edges last one frame.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition;
        public static int touchCount;

        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetMouseButton(int button) => held;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>Not in Unity: presses or releases the mouse button (or finger) for the next frame.</summary>
        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }

        /// <summary>Not in Unity: holds or releases a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                keys.Add(key);
            else
                keys.Remove(key);
        }

        internal static void NextFrame() => down = up = false;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = ".";
        /// <summary>Not in Unity: set by Quit, so the host knows to stop.</summary>
        public static bool quitRequested;

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static readonly Texture2D whiteTexture = new Texture2D();
    }

    /// <summary>Draws nothing; color keeps what was set.</summary>
    public static class GUI
    {
        public static Color color;

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
