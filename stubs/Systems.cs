// Stand-in for the Unity engine (UnityEngine): time, input, screen, preferences, scenes, log and immediate-mode GUI,
// with only the members that the scripts in src/ use. The host sets the input and the screen.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime;
        internal static double elapsed;

        public static float time
        {
            get { return (float)elapsed; }
        }
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        internal static KeyCode? keyUp;

        public static bool GetKeyUp(KeyCode key)
        {
            return keyUp == key;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>A finger on the screen; its position is in pixels with y from the bottom.</summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Kept in memory for the process, across scene loads.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            EngineLoop.sceneAsked = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class GUIStyle
    {
        public string name;
    }

    /// <summary>Records each call in EngineLoop.drawn; a button is pressed by the click that the host queued for the frame.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        internal static Vector2? click;

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var screen = EngineLoop.Draw("Button", position, style.name);
            bool pressed = click.HasValue && screen.Contains(click.Value);
            if (pressed)
                click = null;
            return pressed;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            EngineLoop.Draw("Label", position, text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            EngineLoop.Draw("DrawTexture", position, image.name);
        }
    }

    public static class GUIUtility
    {
        /// <summary>Rotates GUI.matrix by angle degrees (clockwise on the screen) about the pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            var pivot = new N.Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix.m *= N.Matrix4x4.CreateTranslation(-pivot) * N.Matrix4x4.CreateRotationZ(angle * MathF.PI / 180)
                * N.Matrix4x4.CreateTranslation(pivot);
        }
    }
}
