// A plain stand-in for the Unity engine, which is not on these machines and is not rebuilt. It holds
// only the members that the scripts in src/ call, and Engine, which plays Unity's frames for the
// example and the tests. What GUI and GUILayout draw in a frame is recorded as that frame's screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // As in Unity, an object whose scene has ended compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public string name;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour is not null)
            {
                Engine.behaviours.Add(behaviour);
                behaviour.Send("Awake");
                behaviour.Send("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Unity sends its messages to a behaviour's own methods, public or private.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // One thing drawn on a frame's screen; Rotation is the turn that GUIUtility gave it.
    public record Drawn(string Kind, Rect Rect, string Text, float Rotation)
    {
        public override string ToString()
        {
            string line = FormattableString.Invariant($"{Kind} {Rect.x} {Rect.y} {Rect.width} {Rect.height} {Text}").TrimEnd();
            return Rotation == 0 ? line : FormattableString.Invariant($"{line} rotated {Rotation}");
        }
    }

    // Plays Unity's part: each call of Frame is one frame, and one second passes with each.
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static Vector2? touch;
        static List<Drawn> screen = new List<Drawn>();
        static List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();
        static float time;

        // Calls Start on each behaviour that has not had it yet.
        public static void StartAll()
        {
            for (int i = 0; i < behaviours.Count; i++)
                if (!behaviours[i].started)
                {
                    behaviours[i].started = true;
                    behaviours[i].Send("Start");
                }
        }

        // One frame: a touch on a screen point, or on an object (its handler is called); then
        // Update, the coroutines that are due, and OnGUI. Returns what the frame drew.
        public static List<Drawn> Frame(Vector2? touchPoint = null, Action touchedObject = null)
        {
            time += 1;
            StartAll();
            if (touchedObject != null)
                touchedObject();
            SendAll("Update");
            foreach ((IEnumerator routine, float wake) entry in waiting.ToArray())
                if (entry.wake <= time && waiting.Remove(entry))
                    Resume(entry.routine);
            screen = new List<Drawn>();
            touch = touchPoint;
            GUILayout.Reset();
            SendAll("OnGUI");
            touch = null;
            return screen;
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (!behaviour.destroyed)
                    behaviour.Send(message);
        }

        // Runs a coroutine to its next yield, and keeps it until its wait has passed.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                waiting.Add((routine, time + (wait == null ? 0 : wait.seconds)));
            }
        }

        internal static void Draw(string kind, Rect position, string text)
        {
            screen.Add(new Drawn(kind, position, text, GUI.matrix.rotation));
        }

        // Ends the scene: its behaviours get OnDisable and are destroyed, and their coroutines stop.
        internal static void EndScene()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.Send("OnDisable");
                behaviour.destroyed = true;
            }
            behaviours.Clear();
            waiting.Clear();
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    // Holds only the turn that GUIUtility.RotateAroundPivot adds, in degrees.
    public struct Matrix4x4
    {
        internal float rotation;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture = new Texture2D();
    }

    public class GUIStyle
    {
        public GUIStyle(string styleName) { }
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        public static Matrix4x4 matrix;

        public static void Box(Rect position, string text) { Engine.Draw("Box", position, text); }

        public static void Label(Rect position, string text) { Engine.Draw("Label", position, text); }

        // True in the frame in which a touch falls inside it.
        public static bool Button(Rect position, string text)
        {
            Engine.Draw("Button", position, text);
            return Engine.touch.HasValue && position.Contains(Engine.touch.Value);
        }

        public static void DrawTexture(Rect position, Texture image) { Engine.Draw("Texture", position, ""); }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.rotation += angle; }
    }

    // Stacks its controls top to bottom inside the current area, one line each.
    public static class GUILayout
    {
        const float LineHeight = 20;
        // The top of the stack is what is left of the current area.
        static Stack<Rect> areas = new Stack<Rect>();

        internal static void Reset()
        {
            areas.Clear();
            areas.Push(new Rect(0, 0, Screen.width, Screen.height));
        }

        public static void BeginArea(Rect screenRect) { areas.Push(screenRect); }

        public static void EndArea() { areas.Pop(); }

        public static void BeginVertical(params GUILayoutOption[] options) { }

        public static void EndVertical() { }

        public static void Space(float pixels) { Take(pixels); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Take(LineHeight), text); }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Take(LineHeight), text); }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }

        static Rect Take(float pixels)
        {
            Rect area = areas.Pop();
            areas.Push(new Rect(area.x, area.y + pixels, area.width, area.height - pixels));
            return new Rect(area.x, area.y, area.width, pixels);
        }
    }

    public static class Screen
    {
        public static int width, height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // The device keyboard; here the keyboard is the terminal: Open reads one typed line as its
    // text, and the keyboard is then done.
    public class TouchScreenKeyboard
    {
        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard { text = Console.ReadLine() ?? text, done = true };
        }
    }

    public enum TouchScreenKeyboardType { Default, NumbersAndPunctuation, EmailAddress }

    public static class Random
    {
        static System.Random random = new System.Random();

        // The max is left out.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            Engine.EndScene();
            loadedLevelName = name;
        }
    }

    public static class Resources
    {
        // The stand-in holds no assets, so there is nothing to unload.
        public static void UnloadUnusedAssets() { }
    }
}
